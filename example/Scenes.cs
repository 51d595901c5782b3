/*
 * Builds each scene's objects when Engine.Load calls Build, the sceneBuilder the program
 * registers. Each new object joins Engine.objects as it is made, so creation order is the order in
 * which the engine updates objects and show prints them. Index 0 builds the menu and any other
 * index builds the road. car and trafficCar are cleared on every build and set only by the road.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes from its own scripts, as the engine loads them, with every field that
/// the scripts read wired. The art is blank: named objects, and sound clips with a length only.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An index here is a scene number: Build receives it from Engine.Load, and
    /// Application.LoadLevel turns a name into its place in this array, so 0 is the menu and 1 is
    /// s_2.
    /// </summary>
    public static readonly string[] buildList = { "Menu", "s_2", "Desert", "Snow", "Suburb", "City" };

    /// <summary>
    /// The player's car and the traffic car that the hit and pass commands use, in a race scene.
    /// </summary>
    public static GameObject car, trafficCar;

    public static void Build(int index)
    {
        System.Console.WriteLine("loaded " + buildList[index]);
        // With both cleared, a menu load leaves them null, so the program's hit and pass checks
        // fail instead of reaching objects from the scene that was just emptied.
        car = trafficCar = null;
        if (index == 0)
        {
            Menu();
        }
        else
        {
            Road(index);
        }
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // A null parent makes a top-level object; a child counts as active in the hierarchy only
        // while its parent does, so an inactive parent hides all its children.
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static GameObject[] Several(string name, int count, GameObject parent, bool active = true)
    {
        GameObject[] objects = new GameObject[count];
        for (int n = 0; n < count; n++)
        {
            // The index is added to the name, so Several("car", 10, …) makes car0 to car9, in the
            // order that GetChild later returns them.
            objects[n] = Make(name + n, parent, active);
        }
        return objects;
    }

    /// <summary>
    /// Sets a [SerializeField] private field, as the engine does when it loads a scene.
    /// </summary>
    static void Wire(object script, string field, object value)
    {
        // The field is looked up as a non-public instance field of the script's own type; a name
        // that matches none gives null from GetField, and SetValue then throws
        // NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    static void Menu()
    {
        GameObject canvasMain = Make("canvasMain");
        GameObject canvasCars = Make("canvasCars", null, false);
        GameObject canvasModes = Make("canvasModes", null, false);
        GameObject canvasStages = Make("canvasStages", null, false);
        MainMenu menu = Make("menu").AddComponent<MainMenu>();
        menu.canvasMain = canvasMain;
        menu.canvasCars = canvasCars;
        menu.canvasModes = canvasModes;
        menu.canvasStages = canvasStages;
        menu.desert = Make("desertLock", canvasStages);
        menu.snow = Make("snowLock", canvasStages);
        menu.city = Make("cityLock", canvasStages);
        menu.freerideLock = Make("freerideLock", canvasModes);
        menu.TimeTrialLock = Make("TimeTrialLock", canvasModes);
        menu.quitpanel = Make("quitpanel", null, false);
        menu.InappPanel = Make("InappPanel", null, false);
        menu.InappDialogPanel = Make("InappDialogPanel", null, false);
        menu.carpoistions = Make("carpoistions").transform;
        menu._coins = new[] { Label("mainCoins", canvasMain), Label("carsCoins", canvasCars) };
        Wire(menu, "Loading", Make("Loading", null, false));
        Wire(menu, "mainmenu", Make("mainmenu"));
        Wire(menu, "snoww", Make("snoww"));

        // The garage starts off, so its ten cars stay hidden through their parent although each is
        // active itself; it shares the menu's two in-app panels instead of getting its own.
        menu.garage = Make("garage", null, false);
        Garage garage = menu.garage.AddComponent<Garage>();
        garage.cars = Several("car", 10, menu.garage);
        garage.price = Several("price", 10, canvasCars);
        garage._nextButn = Make("_nextButn", canvasCars);
        garage._prevButn = Make("_prevButn", canvasCars);
        garage.InappPanel = menu.InappPanel;
        garage.InappDialogPanel = menu.InappDialogPanel;
    }

    static GameObject Vehicle(string name, GameObject parent)
    {
        GameObject vehicle = Make(name, parent);
        vehicle.tag = "Vehicles";
        vehicle.AddComponent<BoxCollider>();
        return vehicle;
    }

    /// <summary>
    /// The race road: the car, its traffic and the camera; s_2 drives it with PlayerMovement,
    /// the stages with PlayerMovement1 and its HUD.
    /// </summary>
    static void Road(int index)
    {
        car = Make("car");
        Rigidbody body = car.AddComponent<Rigidbody>();
        // At full throttle (count 100, force 8000) the car settles near 133, between the score's
        // 100 and the steering's 150; nitro reaches Impulse's 200 cap.
        body.mass = 60;
        body.drag = 1;
        car.AddComponent<AudioSource>();
        car.AddComponent<Impulse>();
        TrafficGenerator traffic = car.AddComponent<TrafficGenerator>();
        traffic.availableObjects = new GameObject[3];
        for (int n = 0; n < 3; n++)
        {
            traffic.availableObjects[n] = Vehicle("traffic", null);
            // The three templates leave Engine.objects at once, so no frame updates them and show
            // does not print them; copies made from them by Instantiate join the scene.
            Engine.objects.Remove(traffic.availableObjects[n]);
        }
        traffic.objects = new List<GameObject>();
        traffic.objectsMinDistance = 10;
        traffic.objectsMaxDistance = 30;
        traffic.objectsMinZ = -10;
        traffic.objectsMaxZ = 10;

        GameObject allcars = Make("allcars");
        for (int n = 0; n < 3; n++)
        {
            // For n = 0, 1 and 2 this gives (-5, 0, 40), (0, 0, 70) and (5, 0, 100), ahead of the
            // car at the origin.
            Vehicle("allcars" + n, allcars).transform.position = new Vector3(n * 5 - 5, 0, 40 + n * 30);
        }
        // Children keep the order in which they were parented, so this is allcars0, the car that
        // the hit command moves beside the player's car.
        trafficCar = allcars.transform.GetChild(0).gameObject;

        GameObject view = Make("camera");
        view.tag = "MainCamera";
        // The car is made at the origin, so unless a script moves it first, CameraFollw's Start
        // takes (0, 5, -10) as its offset.
        view.transform.position = new Vector3(0, 5, -10);
        Camera camera = view.AddComponent<Camera>();
        camera.orthographicSize = 5;
        camera.aspect = 0.6f;
        view.AddComponent<CameraFollw>().car = car.transform;

        GameObject[] brakeLights = Several("brakeLight", 2, car, false);
        // Index 1 (s_2) stops here with only PlayerMovement and the brake lights; indexes 2 to 5
        // all get the same PlayerMovement1 setup, so the four stages differ only in the name that
        // Build prints.
        if (index == 1)
        {
            car.AddComponent<PlayerMovement>().BrakeLight = brakeLights;
            return;
        }
        PlayerMovement1 player = car.AddComponent<PlayerMovement1>();
        player.BrakeLight = brakeLights;
        player.cars = Several("car", 10, car, false);
        player.raceclip = new AudioClip("raceclip", 2);
        player.raceNormal = new AudioClip("raceNormal", 3);
        player.raceconstant = new AudioClip("raceconstant", 3);
        player.breakclip = new AudioClip("breakclip", 1);
        player.explosiosSound = new AudioClip("explosiosSound", 2);
        GameObject hud = Make("hud");
        player.scoreText = Label("scoreText", hud);
        player.distanceText = Label("distanceText", hud);
        player.speedText = Label("speedText", hud);
        player.NearMissText = Label("NearMissText", hud);
        player.CoinscoreText = Label("CoinscoreText", hud);
        player.CoindistanceText = Label("CoindistanceText", hud);
        player.CoinTotal = Label("CoinTotal", hud);
        player.CoinNearMissText = Label("CoinNearMissText", hud);
        player.time = Make("time", hud);
        player.timetext = Label("timetext", player.time);
        player.nearMiss = Make("nearMiss", hud);
        player.nearMiss.AddComponent<Animator>();
        player.allcars = allcars;
        player.exp = Make("exp", null, false);
        player.nosCamera = Make("nosCamera", null, false);
        player.NosObj = Several("nosFlame", 2, car, false);
    }
}
