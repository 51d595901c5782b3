using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game program: it does the engine's part. It loads the menu, then reads one command a line
/// from standard input until its end or Application.Quit; README.md lists the commands.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Engine.quit = false;
        Engine.buildList = Scenes.buildList;
        Engine.sceneBuilder = Scenes.Build;
        PlayerPrefs.Load();
        Engine.Load(0);
    }

    public static void Command(string line)
    {
        Engine.StartScripts();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float value = 0;
        bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        // The car meets traffic only on the road, while the traffic car's collider is on.
        bool onRoad = Scenes.car != null && Scenes.car.activeSelf && Scenes.trafficCar.activeInHierarchy
            && Scenes.trafficCar.GetComponent<BoxCollider>().enabled;
        switch (words.Length == 1 || number ? words[0] : "")
        {
            case "frames" when number:
                for (int n = 0; n < value && !Engine.quit; n++)
                {
                    Engine.Frame();
                }
                break;
            case "tilt" when number:
                Input.acceleration = new Vector3(value, 0, 0);
                break;
            case "steer" when number:
                Input.horizontal = value;
                break;
            case "escape" when !number:
                Input.escape = true;
                break;
            case "hit" when number && onRoad:
                Scenes.trafficCar.transform.position = new Vector3(value, 0, Scenes.car.transform.position.z);
                Scenes.car.SendMessage("OnCollisionEnter", new Collision(Scenes.trafficCar));
                break;
            case "pass" when !number && onRoad:
                Scenes.car.SendMessage("OnTriggerExit", Scenes.trafficCar.GetComponent<BoxCollider>());
                break;
            case "show" when !number:
                Show();
                break;
            default:
                if (!Press(line.Trim()))
                {
                    Console.WriteLine("can't do this here: " + line);
                }
                break;
        }
    }

    /// <summary>
    /// Presses the button wired to Class.method: the public method of that script in the loaded
    /// scene.
    /// </summary>
    static bool Press(string button)
    {
        string[] parts = button.Split('.');
        MonoBehaviour script = parts.Length != 2 ? null : Engine.objects
            .SelectMany(obj => obj.components.OfType<MonoBehaviour>())
            .FirstOrDefault(s => s.GetType().Name == parts[0]);
        MethodInfo method = script?.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
        if (method == null)
        {
            return false;
        }
        script.Call(parts[1]);
        return true;
    }

    /// <summary>
    /// Prints the screen: the scene, then each active object, with its position and heading where
    /// it has them, its speed, its text, the clip it plays, its animation trigger and a collider
    /// that is off.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + Scenes.buildList[Engine.loadedScene]);
        foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = obj.name;
            if (obj.transform.position.magnitude > 0)
            {
                line += " at " + obj.transform.position;
            }
            if (obj.transform.eulerAngles.magnitude > 0)
            {
                line += " turned " + obj.transform.eulerAngles;
            }
            if (obj.GetComponent<Rigidbody>() != null)
            {
                line += " speed " + obj.GetComponent<Rigidbody>().velocity.magnitude.ToString("F1", CultureInfo.InvariantCulture);
            }
            if (obj.GetComponent<Text>() != null)
            {
                line += " \"" + obj.GetComponent<Text>().text + "\"";
            }
            if (obj.GetComponent<AudioSource>()?.playing != null)
            {
                line += " plays " + obj.GetComponent<AudioSource>().playing.name;
            }
            if (obj.GetComponent<Animator>()?.lastTrigger != null)
            {
                line += " trigger " + obj.GetComponent<Animator>().lastTrigger;
            }
            if (obj.GetComponent<Collider>()?.enabled == false)
            {
                line += " collider off";
            }
            Console.WriteLine(line);
        }
    }
}
