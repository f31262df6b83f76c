/*
 * Declares a TAG string and a private static AddType whose body is empty.
 */
using UnityEngine;

public class JsonManager
{
    static string TAG = "JsonManager";


    static void AddType(string Key)
    {

    }
}
