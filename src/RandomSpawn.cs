/*
 * Keeps a minimum population of each animal around the player by counting tagged objects every
 * frame. Whenever a tag falls below its minimum (two bears, three of each other kind), one copy of
 * that prefab is spawned per frame, so a shortfall refills over consecutive frames. Each spawn
 * lands at a random integer x and z offset from the player, at the player's height, using this
 * spawner's rotation. Prefabs must carry the matching tags, or their count never rises.
 */
using System;
using UnityEngine;

public class RandomSpawn : MonoBehaviour
{
    public GameObject bear;
    public GameObject pig;
    public GameObject player;//玩家
    public GameObject wolf;
    public GameObject goat;
    public GameObject bull;
    public GameObject dear;

    // Update is called once per frame
    void Update()
    {
        // The player is looked up each frame, so the spawn centre follows whatever object is
        // currently tagged Player.
        player = GameObject.FindGameObjectWithTag("Player");
        GameObject[] bs = GameObject.FindGameObjectsWithTag("bear");
        GameObject[] ps = GameObject.FindGameObjectsWithTag("pig");
        GameObject[] ws = GameObject.FindGameObjectsWithTag("wolf");
        GameObject[] gs = GameObject.FindGameObjectsWithTag("goat");
        GameObject[] bullGos = GameObject.FindGameObjectsWithTag("bull");
        GameObject[] dearGos = GameObject.FindGameObjectsWithTag("dear");

        if (bs.Length<2)
        {
            InitialtBears();
        }
        if (ps.Length <3)
        {
            InitialtPigs();
        }
        if (ws.Length <3)
        {
            InitialtWolf();
        }
        if (gs.Length <3)
        {
            InitialtGoat();
        }
        if (bullGos.Length < 3)
        {
            InitialtBull();
        }

        if (dearGos.Length < 3)
        {
            InitialtDear();
        }
    }

    public void InitialtBears()
    {
        // Int Random.Range excludes the maximum, so the x offset is -150 to 249 and the z offset
        // -150 to 349, placing most bears on the +z side.
        int a = UnityEngine.Random.Range(-150, 250);
        int b = UnityEngine.Random.Range(-150, 350);

        GameObject.Instantiate(bear, player.transform.position + new Vector3(a, 0f, b), transform.rotation);
    }
    public void InitialtPigs()
    {
        int a = UnityEngine.Random.Range(-100, 130);
        int b = UnityEngine.Random.Range(-210, 120);

        GameObject.Instantiate(pig, player.transform.position + new Vector3(a, 0f, b), transform.rotation);
    }

    public void InitialtWolf()
    {
        int a = UnityEngine.Random.Range(-100, 160);
        int b = UnityEngine.Random.Range(-180, 190);

        GameObject.Instantiate(wolf, player.transform.position + new Vector3(a, 0f, b), transform.rotation);
    }

    public void InitialtGoat()
    {
        int a = UnityEngine.Random.Range(-130, 120);
        // Goat z offsets run from -14 to 139, so goats nearly always appear on the +z side of the
        // player.
        int b = UnityEngine.Random.Range(-14, 140);

        GameObject.Instantiate(goat, player.transform.position + new Vector3(a, 0f, b), transform.rotation);
    }

    public void InitialtBull()
    {
        int a = UnityEngine.Random.Range(-122, 110);
        int b = UnityEngine.Random.Range(-54, 140);

        GameObject.Instantiate(bull, player.transform.position + new Vector3(a, 0f, b), transform.rotation);
    }
    public void InitialtDear()
    {
        int a = UnityEngine.Random.Range(-192, 160);
        int b = UnityEngine.Random.Range(-134, 140);

        GameObject.Instantiate(dear, player.transform.position + new Vector3(a, 0f, b), transform.rotation);
    }
}
