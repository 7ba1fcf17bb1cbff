// Starts the game at scene 0 and plays it from typed lines, a frame being 1/30 s: KeyCode names held for a number
// of frames ("D 20", "LeftArrow DownArrow 30", "F"), a bare number of frames with no key, or "click NAME".
// After each line it prints what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

bool quit = false;
Application.quitting += () => quit = true;
Scenes.Start();
Engine.Frame(1f / 30f);
Show();
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    if (words.Length == 2 && words[0] == "click")
    {
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
        if (button)
            button.onClick.Invoke();
        else
            Console.WriteLine("no button " + words[1] + " is shown");
    }
    else
        foreach (string word in words)
            if (int.TryParse(word, out int count))
                frames = count;
            else if (Enum.TryParse(word, out KeyCode key))
                Engine.Keys.Add(key);
            else
                Console.WriteLine("no key " + word);
    for (int i = 0; i < frames && !quit; i++)
        Engine.Frame(1f / 30f);
    Engine.Keys.Clear();
    Show();
}
Console.WriteLine(quit ? "quit" : "end of input");

void Show()
{
    GameObject player = Engine.Find("Player");
    Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + (player ? ", player at " + player.transform.position : ""));
    foreach (Transform panel in Engine.Find("GUI").transform)
        if (panel.gameObject.activeSelf)
            Console.WriteLine("  " + panel.gameObject.name + ": " + string.Join(" | ", panel.GetComponentsInChildren<Text>().Where(Shown)
                .Select(t => t.GetComponent<Button>() ? "[" + t.text + "]" : t.gameObject.name + " " + t.text)));
}

static bool Shown(Component c) =>
    (!c.GetComponent<CanvasGroup>() || c.GetComponent<CanvasGroup>().alpha > 0f) && (c.transform.parent == null || Shown(c.transform.parent));
