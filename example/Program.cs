using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts it with the scenes and prefabs of Scenes, takes typed commands as the
/// player's input and prints the screen.
/// </summary>
public static class Program
{
    private const string Usage = "usage: click NAME | tap X Y | drag NAME X Y | key NAME | wait SECONDS | show | quit";

    public static void Main()
    {
        Start(null);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            Do(line);
        Do("quit");
    }

    /// <summary>
    /// Starts afresh with PreloadScene, which hands on to the menu.
    /// </summary>
    public static void Start(string persistentDataPath)
    {
        Engine.Start(persistentDataPath);
        Scenes.Register();
        Engine.LoadScene("PreloadScene");
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Runs one command; each input is given in one frame.
    /// </summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var name = words.ElementAtOrDefault(1);
        float x = 0, y = 0;
        var point = words.Length >= 3 && float.TryParse(words[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
        var button = Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>())
            .FirstOrDefault(b => b != null && (b.name == name || b.GetComponentsInChildren<Text>().Any(t => t.text == name)));
        var item = Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name && g.GetComponent<IDragHandler>() != null);
        Action input = null;
        switch (words.FirstOrDefault())
        {
            case "click" when button != null:
                input = button.onClick.Invoke;
                break;
            case "tap" when point && words.Length == 3 && Camera.main != null:
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y));
                Engine.PressMouseButton(0);
                break;
            case "drag" when point && words.Length == 4 && item != null && Camera.main != null:
                input = () =>
                {
                    var pointer = new PointerEventData();
                    Input.mousePosition = item.transform.position;
                    item.GetComponent<IBeginDragHandler>().OnBeginDrag(pointer);
                    Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y));
                    item.GetComponent<IDragHandler>().OnDrag(pointer);
                    item.GetComponent<IEndDragHandler>().OnEndDrag(pointer);
                };
                break;
            case "key" when Enum.TryParse(name, out KeyCode key) && key != KeyCode.None:
                Engine.Press(key);
                break;
            case "wait" when words.Length == 2 && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                Engine.Run(seconds);
                return;
            case "show" when words.Length == 1:
                Show();
                return;
            case "quit" when words.Length == 1:
                Application.Quit();
                break;
            default:
                Console.WriteLine(Usage);
                return;
        }
        Engine.Frame(input);
    }

    private static void Show()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (var go in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            Console.WriteLine("  " + go.name + " " + go.transform.position + (text != null ? " text \"" + text.text + "\"" : "")
                + (image != null && image.sprite != null ? " sprite " + image.sprite.name : ""));
        }
        var music = SFXManager.Instance.MusicAudioSource;
        Console.WriteLine("music " + (music.isPlaying ? music.clip.name : "stopped") + ", music muted " + music.mute + ", sounds muted " + SFXManager.Instance.SoundsAudioSource.mute);
    }
}
