/*
 * Drives the game end to end by sending text commands to Program.Command and reading what it
 * prints to the console. The constructor resets the scripts' static fields, deletes the
 * saved-values file and starts the program, so each test begins on the main menu. Do captures the
 * output of a batch of commands. Line runs "show" and picks one object's line, and Showing, Text,
 * Vector and Speed parse that line, so each screen check reads a fresh "show". Script reaches into
 * Engine.objects for a live component where the screen prints no value.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game, through the scenes and commands of the example program, reading what its
/// screen shows.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Each test is a new start of the program: the scripts' static state as in a new process,
    /// no saved values and no input.
    /// </summary>
    public GameTests()
    {
        // Only static fields of MonoBehaviour subclasses in the game's assembly are reset here.
        foreach (Type script in typeof(MainMenu).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
        {
            foreach (FieldInfo field in script.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Value types get their zero value and reference types get null. Static
                // initializers are not rerun, so a field with a declared initial value ends up at
                // the default, not at that value.
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
        // File.Delete does nothing when the file is absent, so the first test starts the same way
        // as later ones.
        File.Delete("PlayerPrefs.txt");
        // Error output is discarded, so only Console.Out reaches what Do returns.
        Console.SetError(TextWriter.Null);
        Program.Start();
        // Both input axes start at zero, so there is no sideways input until a test sets one.
        Do("tilt 0", "steer 0");
    }

    static string Do(params string[] commands)
    {
        // The screen writer is swapped for a StringWriter around the batch and then restored, so
        // the returned text is exactly what these commands printed.
        TextWriter screen = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        Console.SetOut(screen);
        return output.ToString();
    }

    static string Line(string name)
    {
        // Matching the whole name, or the name followed by a space, keeps "car" from matching
        // "car3" or "carsCoins". Trimming CR lets CRLF output match. With no match the result is
        // null, which Showing reads as hidden.
        return Do("show").Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l == name || l.StartsWith(name + " "));
    }

    /// <summary>
    /// Names are separated by spaces. An empty string checks nothing, which lets a test assert only
    /// shown or only hidden objects.
    /// </summary>
    static void Showing(string shown, string hidden = "")
    {
        foreach (string name in shown.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            Assert.True(Line(name) != null, name + " is not shown");
        }
        foreach (string name in hidden.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            Assert.True(Line(name) == null, name + " is shown");
        }
    }

    static string Text(string name)
    {
        // The match is greedy, so the value runs from the first to the last double quote on the
        // line.
        return Regex.Match(Line(name), "\"(.*)\"").Groups[1].Value;
    }

    static float Number(string text)
    {
        // The invariant culture reads '.' as the decimal separator whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static float Speed()
    {
        // Reads the number after " speed " on the car line; for example, "... speed 42.5 ..."
        // gives 42.5.
        return Number(Regex.Match(Line("car"), @" speed ([\d.]+)").Groups[1].Value);
    }

    /// <summary>
    /// The position (word "at") or heading (word "turned") on an object's line; zero where the
    /// line has none.
    /// </summary>
    static float[] Vector(string name, string word = "at")
    {
        // Each \S+ backtracks to stop before ", " or ")"; for example, " at (1.5, 0, -3)" yields
        // 1.5, 0 and -3.
        Match match = Regex.Match(Line(name), " " + word + @" \((\S+), (\S+), (\S+)\)");
        // Groups.Values starts with group 0, the whole match, so Skip(1) keeps only the three
        // coordinates.
        return match.Success ? match.Groups.Values.Skip(1).Select(g => Number(g.Value)).ToArray() : new float[3];
    }

    static T Script<T>()
    {
        // Takes the first component of type T in Engine.objects order. First throws when there is
        // none, so the script's scene must be loaded.
        return Engine.objects.Select(o => o.GetComponent<T>()).First(s => s != null);
    }

    static void Race(string stage = "Desert")
    {
        // Opens the garage, waits one frame, chooses the first endless mode, then presses the
        // stage and waits one more frame so the stage loads.
        Do("MainMenu.cars", "frames 1", "MainMenu.Modes", "MainMenu._endless1", "MainMenu." + stage, "frames 1");
    }

    [Fact]
    public void MenuScreensAndBack()
    {
        Showing("canvasMain", "canvasCars canvasModes canvasStages quitpanel InappPanel garage");
        Do("MainMenu.cars");
        Showing("canvasCars garage", "canvasMain");
        Do("MainMenu.Modes");
        Showing("canvasModes", "canvasCars garage");
        Do("MainMenu.stages");
        Showing("canvasStages", "canvasModes");
        // Each back_func undoes one forward step: stages go back to modes, then modes go back to
        // the garage.
        Do("MainMenu.back_func");
        Showing("canvasModes", "canvasStages");
        Do("MainMenu.back_func");
        Showing("canvasCars garage", "canvasModes");
        // With the in-app dialog open, back hides InappPanel but leaves InappDialogPanel. A second
        // back closes it and returns to the garage.
        Do("MainMenu.InAppYes", "MainMenu.back_func");
        Showing("InappDialogPanel", "InappPanel");
        Do("MainMenu.back_func");
        Showing("canvasCars", "InappPanel InappDialogPanel");
        // On the main menu, back replaces the canvas with the quit panel. Back again, or quitNo,
        // closes it.
        Do("MainMenu.Main", "MainMenu.back_func");
        Showing("quitpanel", "canvasMain");
        Do("MainMenu.back_func");
        Showing("canvasMain", "quitpanel");
        Do("MainMenu.back_func", "MainMenu.quitNo");
        Showing("canvasMain", "quitpanel");
        Do("MainMenu.quitYes");
        // quitYes only sets the engine's quit flag; the test process keeps running.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ModeChoiceOpensStagesAndTimeTrialReachesTheRace()
    {
        // _endless1 is stored with its underscore and the other three without one, so each pair
        // lists the button and its stored mode separately.
        foreach ((string button, string mode) in new[] { ("_endless1", "_endless1"), ("_endless2", "endless2"), ("_freeRide", "freeRide"), ("_TimeTrial", "TimeTrial") })
        {
            Do("MainMenu.Modes", "MainMenu." + button);
            Assert.Equal(mode, MainMenu.modes);
            Showing("canvasStages", "canvasModes");
        }
        // The last loop pass left TimeTrial chosen, so two frames after the stage loads the timer
        // reads 60.
        Do("MainMenu.Desert", "frames 2");
        Assert.Equal("60", Text("timetext"));
    }

    [Fact]
    public void UnlocksArePaidSavedAndStayAtTheNextStart()
    {
        // 850000 is the sum of the five prices in the theory below: 50000 + 100000 + 500000 +
        // 100000 + 100000. The balance therefore ends at exactly 0.
        PlayerPrefs.SetInt("coins", 850000);
        Do("MainMenu.DesertUnlock", "MainMenu.SnowUnlock", "MainMenu.CityUnlock", "MainMenu.freerideUnLock", "MainMenu.TimetrialUnLock");
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        // This restart skips the constructor's reset, so the hidden locks show that the unlocks
        // were saved.
        Program.Start();
        Do("MainMenu.stages");
        Showing("canvasStages", "desertLock snowLock cityLock");
        Do("MainMenu.Modes");
        Showing("canvasModes", "freerideLock TimeTrialLock");
    }

    [Theory]
    [InlineData("DesertUnlock", 50000, "desertLock", "stages")]
    [InlineData("SnowUnlock", 100000, "snowLock", "stages")]
    [InlineData("CityUnlock", 500000, "cityLock", "stages")]
    [InlineData("freerideUnLock", 100000, "freerideLock", "Modes")]
    [InlineData("TimetrialUnLock", 100000, "TimeTrialLock", "Modes")]
    public void UnlockCostsItsPriceAndAShortBalanceOpensTheInAppDialog(string button, int price, string overlay, string screen)
    {
        // One coin short, the button leaves the balance and the lock overlay as they were and
        // opens InappDialogPanel. With exactly the price, it spends everything and hides the
        // overlay.
        PlayerPrefs.SetInt("coins", price - 1);
        Do("MainMenu." + screen, "MainMenu." + button);
        Assert.Equal(price - 1, PlayerPrefs.GetInt("coins"));
        Showing(overlay + " InappDialogPanel");
        PlayerPrefs.SetInt("coins", price);
        Do("MainMenu." + button);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Showing("", overlay);
    }

    [Fact]
    public void StageButtonsShowLoadingAndLoadTheirRace()
    {
        // Program.Start returns to the menu each time. Static fields are not reset between these
        // passes.
        foreach (string stage in new[] { "Suburb", "Desert", "Snow", "City" })
        {
            Program.Start();
            Do("MainMenu.stages", "MainMenu." + stage);
            Showing("Loading");
            // "loaded" appears only in the output of the following frame, not from the button
            // itself.
            Assert.Contains("loaded " + stage, Do("frames 1"));
            Assert.StartsWith("scene " + stage, Do("show"));
            Showing("car");
        }
    }

    [Fact]
    public void CoinLabelsInAppPanelAndBackKey()
    {
        PlayerPrefs.SetInt("coins", 1234);
        // After one frame the garage label reads the balance followed by " $"; for example, 1234
        // gives "1234 $".
        Do("MainMenu.cars", "frames 1");
        Assert.Equal("1234 $", Text("carsCoins"));
        Do("MainMenu.InAppYes");
        Showing("InappPanel");
        // escape closes InappPanel only after a frame has run.
        Do("escape", "frames 1");
        Showing("", "InappPanel");
    }

    [Fact]
    public void StoreLinksOpenTheStorePage()
    {
        const string page = "open https://play.google.com/store/apps/details?id=com.example.speedgame.roadtrip";
        Assert.Contains(page, Do("MainMenu.link"));
        Assert.Contains(page, Do("MainMenu.mylink"));
    }

    [Fact]
    public void GarageBrowsing()
    {
        // Setting car2 to 1 makes that car show without its price label once browsing reaches it.
        PlayerPrefs.SetInt("car2", 1);
        Do("MainMenu.cars", "frames 1");
        // On the first car, _prevButn is shown and _nextButn is hidden. In the middle of the list
        // both are hidden, and on car 9 the two swap.
        Showing("car0 price0 _prevButn", "car1 price1 _nextButn");
        Do("Garage.next", "frames 1");
        Showing("car1 price1", "car0 price0 _prevButn _nextButn");
        Assert.Equal(1, PlayerPrefs.GetInt("currentcar"));
        // carPrice follows the selected car, matching the purchase table below: 10000 for car 1
        // and 400000 for car 9.
        Assert.Equal(10000, Script<Garage>().carPrice);
        Do("Garage.next");
        Showing("car2", "price2");
        // Seven nexts take car 2 to car 9. The eighth shows that the selection stops at the last
        // car.
        for (int n = 0; n < 8; n++)
        {
            Do("Garage.next");
        }
        Do("frames 1");
        Showing("car9 price9 _nextButn", "_prevButn");
        Assert.Equal(400000, Script<Garage>().carPrice);
        Do("Garage.Prev");
        Showing("car8 price8", "car9");
        Assert.Equal(8, PlayerPrefs.GetInt("currentcar"));
        // The y heading grows by 5 over ten frames, 0.5 per frame, checked to one decimal place.
        float turned = Vector("garage", "turned")[1];
        Do("frames 10");
        Assert.Equal(turned + 5, Vector("garage", "turned")[1], 1);
    }

    [Theory]
    [InlineData(1, 10000)]
    [InlineData(2, 50000)]
    [InlineData(3, 100000)]
    [InlineData(4, 150000)]
    [InlineData(5, 200000)]
    [InlineData(6, 250000)]
    [InlineData(7, 300000)]
    [InlineData(8, 350000)]
    [InlineData(9, 400000)]
    public void GaragePurchaseCostsTheCarsPrice(int car, int price)
    {
        // With currentcar set, the garage opens on this car, so Garage.car<n> acts on the car
        // shown.
        PlayerPrefs.SetInt("currentcar", car);
        PlayerPrefs.SetInt("coins", price - 1);
        Do("MainMenu.cars", "frames 1", "Garage.car" + car);
        Assert.Equal(price - 1, PlayerPrefs.GetInt("coins"));
        Showing("price" + car + " InappDialogPanel");
        PlayerPrefs.SetInt("coins", price);
        Do("Garage.car" + car);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Showing("car" + car, "price" + car);
        // After a restart the car still shows without a price, so ownership was saved.
        Program.Start();
        Do("MainMenu.cars", "frames 1");
        Showing("car" + car, "price" + car);
    }

    [Fact]
    public void GarageStartLoadsS2()
    {
        // StartGame loads scene s_2 rather than one of the stage races.
        Do("MainMenu.cars", "frames 1", "Garage.StartGame", "frames 1");
        Assert.StartsWith("scene s_2", Do("show"));
        Showing("car camera");
    }

    [Fact]
    public void RaceDriving()
    {
        // currentcar 3 decides which model the race shows: car3, not car0.
        PlayerPrefs.SetInt("currentcar", 3);
        Race();
        Showing("car3", "car0 brakeLight0 nosCamera nosFlame0");
        Assert.Contains("plays raceNormal", Line("car"));
        Do("PlayerMovement1.Accelerate");
        // Accelerate sets count to 20 at once. After 125 more frames it stands at 38 or 39.
        Assert.Equal(20, Script<PlayerMovement1>().count);
        Assert.Contains("plays raceclip", Line("car"));
        Do("frames 100", "tilt 0.5", "frames 25", "tilt 0");
        Assert.InRange(Script<PlayerMovement1>().count, 38, 39);
        Assert.InRange(Speed(), 20, 50);
        Assert.True(Vector("car")[0] > 0.5f);
        Assert.Contains("plays raceconstant", Line("car"));
        // Brake shows both brake lights and plays breakclip. Nos shows nosCamera and both flames.
        // NormalAcceleration after a frame hides all of them and returns the sound to raceNormal.
        Do("PlayerMovement1.NormalAcceleration", "PlayerMovement1.brake", "frames 1");
        Assert.Contains("plays breakclip", Line("car"));
        Showing("brakeLight0 brakeLight1");
        Do("PlayerMovement1.NormalAcceleration", "PlayerMovement1.nos");
        Showing("nosCamera nosFlame0 nosFlame1");
        Do("PlayerMovement1.NormalAcceleration", "frames 1");
        Showing("", "nosCamera nosFlame0 brakeLight0");
        Assert.Contains("plays raceNormal", Line("car"));
    }

    [Fact]
    public void BrakeReleasesItselfAtSpeedTen()
    {
        Race();
        // IsBrake stays set until the speed falls to 10 or below, then clears by itself.
        Do("PlayerMovement1.Accelerate", "frames 100", "PlayerMovement1.NormalAcceleration", "PlayerMovement1.brake", "frames 1");
        Assert.True(PlayerMovement1.IsBrake);
        Do("frames 300");
        Assert.False(PlayerMovement1.IsBrake);
        Assert.InRange(Speed(), 0, 10);
        Assert.Contains("plays raceNormal", Line("car"));
    }

    [Fact]
    public void RaceHudAndRewards()
    {
        PlayerPrefs.SetInt("coins", 500);
        // 60 is below the run's score of 100 after 50 frames, so the saved highscore becomes 100.
        PlayerPrefs.SetInt("highscore", 60);
        Race();
        Do("PlayerMovement1.Accelerate", "frames 50");
        Assert.Equal("100", Text("scoreText"));
        Assert.Equal("10", Text("CoinscoreText"));
        Assert.Equal("0", Text("NearMissText"));
        Assert.InRange(Number(Text("speedText")) - Speed(), -1, 1);
        // Coin distance is the distance times 100, within one coin.
        Assert.InRange(Number(Text("CoindistanceText")) - Number(Text("distanceText")) * 100, -1, 1);
        Assert.Equal(100, PlayerPrefs.GetInt("highscore"));
        // The saved gain lies between CoinTotal - 1 and CoinTotal, which allows it to round down.
        Assert.InRange(PlayerPrefs.GetInt("coins") - 500, Number(Text("CoinTotal")) - 1, Number(Text("CoinTotal")));
    }

    [Fact]
    public void TimeTrialEndsAtZero()
    {
        // Mode and stage are pressed straight from the main menu, without opening their screens.
        Do("MainMenu._TimeTrial", "MainMenu.Desert", "frames 2");
        Assert.Equal("60", Text("timetext"));
        // 1500 frames take the timer from 60 to 30, which is 50 frames per second. The 1600 frames
        // that follow run past zero and end the game.
        Do("frames 1500");
        Assert.Equal("30", Text("timetext"));
        Assert.False(PlayerMovement1.gameOver);
        Do("frames 1600");
        Assert.True(PlayerMovement1.gameOver);
    }

    [Fact]
    public void Crashes()
    {
        Race();
        // A hit from the left at low speed leaves count near 10 and causes no explosion.
        Do("PlayerMovement1.Accelerate", "frames 10", "hit -3", "frames 1");
        Assert.InRange(Script<PlayerMovement1>().count, 10, 10.5f);
        Assert.Contains("plays raceNormal", Line("car"));
        Showing("", "exp");

        // After drifting left, hit 3 puts the car back at x 0. allcars1 loses its collider,
        // disappears within 10 frames and returns within 60 more with its colliders back on.
        Do("PlayerMovement1.NormalAcceleration", "tilt -0.5", "frames 30", "tilt 0");
        Assert.True(Vector("car")[0] < 0);
        Do("hit 3");
        Assert.Equal(0, Vector("car")[0]);
        Assert.Contains("collider off", Line("allcars1"));
        Do("frames 10");
        Showing("", "allcars");
        Do("frames 60");
        Showing("allcars");
        Assert.DoesNotContain("collider off", Do("show"));

        // After 250 frames of acceleration the same hit -3 explodes and ends the game, so the
        // outcome depends on speed at impact.
        Do("PlayerMovement1.Accelerate", "frames 250", "hit -3");
        Showing("exp");
        Assert.Contains("plays explosiosSound", Line("car"));
        Assert.True(PlayerMovement1.gameOver);
    }

    [Fact]
    public void NearMissesCountAndPay()
    {
        Race();
        // Three passes count 3 near misses and pay 60 coins, 20 each.
        Do("pass", "pass", "pass", "frames 1");
        Assert.Equal("3", Text("NearMissText"));
        Assert.Equal("60", Text("CoinNearMissText"));
        Assert.Contains("trigger n_miss", Line("nearMiss"));
    }

    [Fact]
    public void S2CarDriving()
    {
        Do("MainMenu.cars", "frames 1", "Garage.StartGame", "frames 1");
        // In s_2, 200 frames of Accelerate reach 160 to 161, and 200 frames of nos reach about
        // 260. A brake releases itself at speed 10 within 100 frames.
        Do("PlayerMovement.Accelerate", "frames 200");
        Assert.InRange(Speed(), 160, 161);
        Do("steer 0.5", "frames 10", "steer 0");
        Assert.True(Vector("car")[0] > 0);
        Do("PlayerMovement.NormalAcceleration", "PlayerMovement.nos", "frames 200");
        Assert.InRange(Speed(), 258, 261);
        Do("PlayerMovement.NormalAcceleration", "PlayerMovement.brake", "frames 1");
        Showing("brakeLight0 brakeLight1");
        Do("frames 100");
        Assert.False(PlayerMovement.IsBrake);
        Assert.Equal(10, Speed(), 1);
        Showing("", "brakeLight0");
        Do("hit -3");
        Assert.True(PlayerMovement.gameOver);
        Showing("", "car");
    }

    [Fact]
    public void S2SlowHitsStopTheCarAndHitsFromTheRightEndTheRun()
    {
        // Two frames after the start the car is slow. hit -3 sets count to 5 and keeps the run
        // going, while hit 3 ends it and zeroes count.
        Do("MainMenu.cars", "frames 1", "Garage.StartGame", "frames 2", "hit -3", "frames 1");
        Assert.False(PlayerMovement.gameOver);
        Assert.Equal(5, Script<PlayerMovement>().count);
        Do("frames 1", "hit 3");
        Assert.True(PlayerMovement.gameOver);
        Assert.Equal(0, Script<PlayerMovement>().count);
    }

    [Fact]
    public void RoadLimits()
    {
        Race();
        // Full tilt for 300 frames stops the car between x 12 and 14, and the same limit holds
        // under nos.
        Do("tilt 1", "PlayerMovement1.Accelerate", "frames 300");
        Assert.InRange(Vector("car")[0], 12, 14);
        // Yawing the Impulse object 20 degrees is undone within one frame, leaving the car's
        // heading at zero.
        Script<Impulse>().transform.eulerAngles = new Vector3(0, 20, 0);
        Do("frames 1");
        Assert.Equal(new float[3], Vector("car", "turned"));
        Do("PlayerMovement1.nos", "frames 400");
        Assert.InRange(Speed(), 195, 205);
        Assert.InRange(Vector("car")[0], 12, 14);
    }

    [Fact]
    public void TrafficIsAddedAheadAndRemovedBehind()
    {
        Race();
        // Spawn distance in world units is 40 × orthographic size × aspect.
        float span = 40 * Camera.main.orthographicSize * Camera.main.aspect;
        Do("frames 30");
        float[][] traffic = Engine.objects.Where(o => o.name == "traffic(Clone)").Select(o => new[] { o.transform.position.x, o.transform.position.z }).ToArray();
        Assert.InRange(traffic.Max(t => t[1]), span, span + 30);
        // Every traffic car sits between 1.5 and 10 from x 0, on either side.
        Assert.All(traffic, t => Assert.True(Math.Abs(t[0]) >= 1.5f && Math.Abs(t[0]) <= 10, "x " + t[0]));
        Do("PlayerMovement1.Accelerate", "PlayerMovement1.nos", "frames 300");
        float carZ = Vector("car")[2];
        Assert.True(carZ > span * 2);
        float[] left = Engine.objects.Where(o => o.name == "traffic(Clone)").Select(o => o.transform.position.z).ToArray();
        // After driving past twice the span, no traffic remains more than span + 5 behind the car,
        // and the farthest reaches about one span ahead.
        Assert.InRange(left.Min(), carZ - span - 5, carZ);
        Assert.InRange(left.Max(), carZ + span - 5, carZ + span + 30);
    }

    [Fact]
    public void RaceCameraFollowsUntilGameOver()
    {
        Race();
        Do("PlayerMovement1.Accelerate", "tilt 0.3", "frames 100");
        float[] car = Vector("car"), camera = Vector("camera");
        Assert.True(car[2] > 10);
        // The camera sits at the car's x, at height 5, and 10 behind in z.
        Assert.Equal(new[] { car[0], 5 }, camera.Take(2));
        Assert.Equal(car[2] - 10, camera[2], 1);
        // After game over the camera stays put for 20 frames while the car still moves.
        Do("frames 250", "hit -3");
        camera = Vector("camera");
        Do("frames 20");
        Assert.Equal(camera, Vector("camera"));
        Assert.NotEqual(car, Vector("car"));
    }
}
