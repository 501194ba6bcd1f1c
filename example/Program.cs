using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host: launches the game at scene 0 and plays the commands read from standard input, one a
/// line (wait S, key NAME, click NAME, touch NAME, leave NAME, show, show NAME). The end of the
/// input quits as Application.Quit does.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Launch();
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && !Run(words[0], words.Length > 1 ? words[1] : null))
                Console.WriteLine("cannot: " + line);
        }
        if (!Host.quit) Application.Quit();
    }

    static bool Run(string command, string name)
    {
        switch (command)
        {
            case "wait":
                if (!float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return false;
                Host.Wait(seconds);
                return true;
            case "key":
                if (!Enum.TryParse(name, out KeyCode key)) return false;
                Host.Press(key);
                return true;
            case "click": return Host.Click(name);
            case "touch": return Host.Touch(name);
            case "leave": return Host.Leave(name);
            case "show": return name == null ? ShowScreen() : ShowObject(name);
            default: return false;
        }
    }

    /// <summary>The scene, and each visible canvas with its active texts, images, sliders, toggles and buttons.</summary>
    static bool ShowScreen()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (GameObject canvas in Host.Objects.Where(o => o.GetComponent<Canvas>() != null && Host.Visible(o)).ToList())
        {
            Console.WriteLine(canvas.name);
            ShowItems(canvas.transform);
        }
        return true;
    }

    static void ShowItems(Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject o = parent.GetChild(i).gameObject;
            if (!o.activeSelf || o.GetComponent<Canvas>() != null) continue;
            string item = Item(o);
            if (item != null) Console.WriteLine("  " + o.name + ": " + item);
            ShowItems(o.transform);
        }
    }

    static string Item(GameObject o) =>
        o.GetComponent<Text>() is Text text ? (text.enabled ? text.text : null)
        : o.GetComponent<Image>() is Image image ? (image.enabled ? "image " + (image.sprite?.name ?? "none") : null)
        : o.GetComponent<Slider>() is Slider slider ? "slider " + slider.value
        : o.GetComponent<Toggle>() is Toggle toggle ? "toggle " + (toggle.isOn ? "on" : "off")
        : o.GetComponent<Button>() is Button button ? "button" + (button.interactable ? "" : " (not interactable)")
        : null;

    /// <summary>Each object of that name: active or not, and where it is.</summary>
    static bool ShowObject(string name)
    {
        GameObject[] found = Host.Objects.Where(o => o.name == name).ToArray();
        foreach (GameObject o in found)
            Console.WriteLine(o.name + ": " + (o.activeInHierarchy ? "active" : "inactive") + ", position " + o.transform.position
                + (o.GetComponent<RectTransform>() is RectTransform rect ? ", anchored " + rect.anchoredPosition : ""));
        return found.Length > 0;
    }
}
