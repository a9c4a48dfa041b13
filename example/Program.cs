// The start. Unity is the host of these scripts: it loads a scene, wakes its objects and runs frames.
// Here this program does that part for the main menu scene and no more: it builds the scene's objects
// under an inactive root, sets their fields as the scene holds them, activates the root, runs frames
// and prints what the menu shows. The command line reaches SceneManager_.Awake unchanged
// (dotnet run --project example -- 2 opens book 2).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static readonly string[] Games = { "Duck", "Claw", "Kitty", "AirPlane", "Soccer", "Castle", "Basket", "Whack", "AirHockey" };

    static GameObject Add(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The main menu scene's objects under an inactive root, with the fields the scene sets.
    /// </summary>
    public static SceneManager_ BuildMenu()
    {
        var root = new GameObject("MainMenu");
        root.SetActive(false);
        var canvas = Add("Canvas", root.transform).transform;
        var menu = root.AddComponent<SceneManager_>();
        var audio = Add("AudioManager", root.transform, typeof(AudioSource)).AddComponent<AudioManager_MainMenu>();
        audio.Audio_Source = audio.GetComponent<AudioSource>();

        var content = Add("Content", canvas).transform;
        content.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 1200);
        menu.VocabularyLabel = Add("Vocabulary", content, typeof(Text));
        menu.GrammarLabel = Add("Grammar", content, typeof(Text));
        menu.MyGameButtons = new GameObject[Games.Length];
        menu.GameInfos = new GameObject[Games.Length];
        for (int i = 0; i < Games.Length; i++)
        {
            menu.MyGameButtons[i] = Add(Games[i], content, typeof(Image), typeof(Button));
            menu.MyGameButtons[i].GetComponent<RectTransform>().sizeDelta = new Vector2(600, 100);
            menu.GameInfos[i] = Add(Games[i] + "Info", canvas);
        }
        menu.MyCurrentBook = Add("BookTitle", canvas, typeof(Text)).GetComponent<Text>();
        menu.MyCurrentLesson = Add("RevisionNumber", canvas, typeof(Text)).GetComponent<Text>();
        menu.ArgumentText = Add("Arguments", canvas, typeof(Text)).GetComponent<Text>();
        menu.NextLessonBtn = Add("Next", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        menu.PreviousLessonBtn = Add("Previous", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        menu.StartGameBtn = Add("Start", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        menu.LoadingPanel = Add("LoadingPanel", canvas);
        menu.loadingSlider = Add("LoadingSlider", menu.LoadingPanel.transform, typeof(Slider)).GetComponent<Slider>();
        menu.LoadingPanel.SetActive(false);
        menu.scrollbar = Add("Scrollbar", canvas, typeof(Scrollbar));
        return menu;
    }

    static void Main()
    {
        var menu = BuildMenu();
        var content = menu.VocabularyLabel.transform.parent;
        menu.transform.root.gameObject.SetActive(true);
        Engine.Frames(2);

        var shown = new List<string>();
        var enabled = new List<string>();
        foreach (Transform item in content)
        {
            var button = item.GetComponent<Button>();
            if (button == null) shown.Add("[" + item.name + "]");
            else if (button.interactable) { shown.Add(item.name); enabled.Add(item.name); }
        }
        Console.WriteLine("Book: " + menu.MyCurrentBook.text);
        Console.WriteLine("Revision: " + menu.MyCurrentLesson.text);
        Console.WriteLine("Games enabled, in order: " + string.Join(", ", enabled));
        Console.WriteLine("Menu: " + string.Join(" ", shown));
        Console.WriteLine("Next revision: " + (menu.NextLessonBtn.interactable ? "on" : "off") +
                          ", previous revision: " + (menu.PreviousLessonBtn.interactable ? "on" : "off") +
                          ", start: " + (menu.StartGameBtn.interactable ? "on" : "off"));
    }
}
