using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: boots the game at FirstLoad and carries out the commands
/// frames, click, down, up, press, release, axis, key, unkey, place, show and scene.
/// </summary>
public class Host
{
    public void Boot()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load("FirstLoad");
    }

    /// <summary>Carries out one command; returns the line it prints, or null.</summary>
    public string Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return null;
        switch (a[0])
        {
            case "frames":
                for (int i = int.Parse(a[1]); i > 0 && !Engine.quit; i--) Engine.Frame();
                return null;
            case "scene":
                return SceneManager.GetActiveScene().name;
            case "axis":
                ETCInput.SetAxis(a[1], Number(a[2]));
                return null;
            case "key":
            case "unkey":
                var key = Enum.Parse<KeyCode>(a[1]);
                if (a[0] == "key") Engine.heldKeys.Add(key); else Engine.heldKeys.Remove(key);
                return null;
        }
        string name = string.Join(" ", a.Skip(1).Take(a[0] == "place" ? a.Length - 4 : a.Length));
        var go = Engine.Named(name).FirstOrDefault(g => a[0] != "click" || g.GetComponent<Button>());
        if (go == null) return "no " + (a[0] == "click" ? "button " : "object ") + name;
        switch (a[0])
        {
            case "show":
                return Show(go);
            case "place":
                go.transform.position = new Vector3(Number(a[^3]), Number(a[^2]), Number(a[^1]));
                return null;
            case "up":
                go.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
                return null;
            case "release":
                ETCInput.SetButton(name, false);
                return null;
        }
        if (Hidden(go)) return name + " is hidden: " + a[0] + " refused";
        switch (a[0])
        {
            case "click":
                go.GetComponent<Button>().onClick.Invoke();
                return null;
            case "down":
                go.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
                return null;
            case "press":
                ETCInput.SetButton(name, true);
                return null;
        }
        return "unknown command " + a[0];
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Hidden: inactive, scaled 0 itself or above, or sized 0.</summary>
    static bool Hidden(GameObject go)
    {
        var size = ((RectTransform)go.transform).sizeDelta;
        if (!go.activeInHierarchy || size.x == 0 || size.y == 0) return true;
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return true;
        return false;
    }

    static string Show(GameObject go)
    {
        string line = go.name + (Hidden(go) ? " hidden" : " shown");
        var text = go.GetComponent<Text>();
        if (text) line += " text=\"" + text.text + "\"";
        var image = go.GetComponent<Image>();
        if (image && !go.GetComponent<Button>()) line += " fill=" + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
        var slider = go.GetComponent<Slider>();
        if (slider) line += " value=" + slider.value.ToString("0.###", CultureInfo.InvariantCulture);
        var skin = go.GetComponent<SkinnedMeshRenderer>();
        if (skin) line += " material=" + (skin.material ? skin.material.name : "none");
        return line + " pos=" + go.transform.position;
    }
}
