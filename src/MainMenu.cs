/*
 * Runs the menu scene by switching which canvas is active, saving stage and mode unlocks in
 * PlayerPrefs, and loading the chosen stage scene. Start shows the main menu, hides the other
 * canvases, and hides each lock overlay whose flag is already 1. Mode buttons store a string in
 * the static modes and then open the stage canvas. Unlock methods take coins from "coins" and set
 * a flag, or open InappDialogPanel when the balance is short. back_func steps back one screen
 * based on which panel is active, and Update refreshes the coin labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject canvasMain;
    public GameObject canvasCars;
    public GameObject canvasModes;
    public GameObject canvasStages;
    /// <summary>
    /// Lock overlays for the three stages. Start or the matching unlock method hides one once its
    /// flag (desert, snow or city) is 1, so an active overlay means the stage is still locked.
    /// </summary>
    public GameObject desert;
    public GameObject snow;
    public GameObject city;
    public GameObject garage;
    public Transform carpoistions;
    /// <summary>
    /// Static, so the mode chosen here stays readable by scripts in the stage scene loaded later in
    /// the same run.
    /// </summary>
    public static string modes;
    public GameObject quitpanel;
    public GameObject freerideLock;
    public GameObject TimeTrialLock;
    public GameObject InappPanel;
    public GameObject InappDialogPanel;
    [SerializeField]
    private GameObject Loading;
    [SerializeField]
    private GameObject mainmenu;
    [SerializeField]
    private GameObject snoww;

    private bool Isquit;
    public Text[] _coins;

    void Start()
    {
        mainmenu.SetActive(true);
        snoww.SetActive(true);
        Isquit = false;
        Loading.SetActive(false);
        canvasCars.SetActive(false);
        canvasStages.SetActive(false);
        canvasModes.SetActive(false);
        print(PlayerPrefs.GetInt("desert") + "   " + PlayerPrefs.GetInt("snow") + "   " + PlayerPrefs.GetInt("city"));
        if (PlayerPrefs.GetInt("desert") == 1)
        {
            desert.SetActive(false);
        }
        if (PlayerPrefs.GetInt("snow") == 1)
        {
            snow.SetActive(false);
        }
        if (PlayerPrefs.GetInt("city") == 1)
        {
            city.SetActive(false);
        }
        if (PlayerPrefs.GetInt("trial") == 1)
        {
            TimeTrialLock.SetActive(false);
        }
        if (PlayerPrefs.GetInt("free") == 1)
        {
            freerideLock.SetActive(false);
        }
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.Nativealargedestroy();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            InappPanel.SetActive(false);
        }
        foreach (Text coinLabel in _coins)
        {
            // Rewritten every frame so purchases made in this scene show at once; 2500 coins reads
            // "2500 $".
            coinLabel.text = PlayerPrefs.GetInt("coins") + " $";
        }
    }
    public void back()
    {
    }
    /// <summary>
    /// Each mode button stores its own string in modes and then opens the stage canvas through
    /// stages().
    /// </summary>
    public void _endless1()
    {

        modes = "_endless1";
        stages();
    }
    public void _endless2()
    {
        modes = "endless2";
        stages();
    }
    public void _TimeTrial()
    {
        modes = "TimeTrial";

        stages();
    }

    public void _freeRide()
    {
        modes = "freeRide";
        stages();

    }
    public void freerideUnLock()
    {

        // Costs 100000, the same as TimetrialUnLock. With 150000 coins the balance becomes 50000
        // and flag free is set to 1, which Start reads on the next load to keep the lock hidden.
        if (PlayerPrefs.GetInt("coins") >= 100000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100000);
            PlayerPrefs.SetInt("free", 1);
            freerideLock.SetActive(false);
        }
        else
        {
            InappDialogPanel.SetActive(true);
        }
    }
    public void TimetrialUnLock()
    {
        if (PlayerPrefs.GetInt("coins") >= 100000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100000);
            PlayerPrefs.SetInt("trial", 1);
            TimeTrialLock.SetActive(false);
        }
        else
        {
            InappDialogPanel.SetActive(true);
        }
    }


    /// <summary>
    /// Main, cars, Modes and stages each activate one canvas and deactivate the rest. Only Main,
    /// cars and Modes touch the garage object, so stages leaves it as it was.
    /// </summary>
    public void Main()
    {
        canvasMain.SetActive(true);
        canvasCars.SetActive(false);
        canvasStages.SetActive(false);
        canvasModes.SetActive(false);
        garage.SetActive(false);

    }
    public void cars()
    {
        canvasCars.SetActive(true);
        canvasMain.SetActive(false);
        canvasStages.SetActive(false);
        canvasModes.SetActive(false);
        garage.SetActive(true);
        AdsManager.Instance.ShowBannerAtTop();
    }
    public void Modes()
    {
        canvasModes.SetActive(true);
        canvasCars.SetActive(false);
        canvasMain.SetActive(false);
        canvasStages.SetActive(false);
        garage.SetActive(false);

        AdsManager.Instance.ShowBannerAtBottom();
        AdsManager.Instance.ShowInterstitial();

    }
    public void stages()
    {
        canvasStages.SetActive(true);
        canvasModes.SetActive(false);
        canvasMain.SetActive(false);
        canvasCars.SetActive(false);
        AdsManager.Instance.ShowBannerAtBottom();
    }
    public void DesertUnlock()
    {

        // Stage prices are 50000 here, 100000 for Snow and 500000 for City. Unlike Garage
        // purchases, a shortfall only opens the dialog, with no ad call.
        if (PlayerPrefs.GetInt("coins") >= 50000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50000);
            PlayerPrefs.SetInt("desert", 1);
            desert.SetActive(false);
        }
        else
        {
            InappDialogPanel.SetActive(true);
        }
    }
    public void SnowUnlock()
    {
        if (PlayerPrefs.GetInt("coins") >= 100000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100000);
            PlayerPrefs.SetInt("snow", 1);
            snow.SetActive(false);
        }
        else
        {
            InappDialogPanel.SetActive(true);
        }
    }
    public void CityUnlock()
    {
        if (PlayerPrefs.GetInt("coins") >= 500000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 500000);
            PlayerPrefs.SetInt("city", 1);
            city.SetActive(false);
        }
        else
        {
            InappDialogPanel.SetActive(true);
        }
    }

    public void quitYes()
    {
        Application.Quit();
    }

    public void quitNo()
    {
        canvasMain.SetActive(true);
        InappDialogPanel.SetActive(false);
        quitpanel.SetActive(false);
        AdsManager.Instance.ShowBannerAtTop();

    }
    /// <summary>
    /// Both link methods open the same external URL.
    /// </summary>
    public void link()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.speedgame.roadtrip");
    }
    public void mylink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.speedgame.roadtrip");
    }
    /// <summary>
    /// Loading is shown before the asynchronous load starts, so it stays visible until the new
    /// scene replaces this one. Suburb loads build index 4, while Desert, Snow and City load by
    /// scene name.
    /// </summary>
    public void Suburb()
    {
        Loading.SetActive(true);
        Application.LoadLevelAsync(4);
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();

    }
    public void Desert()
    {
        Loading.SetActive(true);
        Application.LoadLevelAsync("Desert");
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();
    }
    public void Snow()
    {
        Loading.SetActive(true);
        Application.LoadLevelAsync("Snow");
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();
    }
    public void City()
    {
        Loading.SetActive(true);
        Application.LoadLevelAsync("City");
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowBannerAtTopLeft();
        AdsManager.Instance.nativeaddLarge();
    }
    /// <summary>
    /// Swaps the shortfall dialog for the in-app panel; back_func reverses this swap.
    /// </summary>
    public void InAppYes()
    {
        InappDialogPanel.SetActive(false);
        InappPanel.SetActive(true);
        AdsManager.Instance.ShowBannerAtBottom();
    }
    /// <summary>
    /// Checks panels in a fixed priority and acts on the first active one, so the order of the
    /// branches matters. From the main canvas one press opens the quit panel and a second press
    /// closes it again. From InappPanel back returns to the dialog, and from the dialog both close.
    /// Stages step back to modes, and modes step back to the car screen with the garage.
    /// </summary>
    public void back_func()
    {
        if (quitpanel.activeSelf)
        {
            canvasMain.SetActive(true);
            quitpanel.SetActive(false);
            AdsManager.Instance.ShowBannerAtTopLeft();
            AdsManager.Instance.Nativealargedestroy();
        }
        else if (canvasMain.activeSelf)
        {
            quitpanel.SetActive(true);
            canvasMain.SetActive(false);
            AdsManager.Instance.ShowAppLovin();
            AdsManager.Instance.ShowBannerAtTopLeft();
            AdsManager.Instance.nativeaddLarge();
        }
        else if (InappPanel.activeSelf)
        {
            
                InappDialogPanel.SetActive(true);
                InappPanel.SetActive(false);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
        else if (InappDialogPanel.activeSelf)
        {
            InappDialogPanel.SetActive(false);
            InappPanel.SetActive(false);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
        else if (canvasStages.activeSelf)
        {
            canvasModes.SetActive(true);
            canvasStages.SetActive(false);
            AdsManager.Instance.ShowBannerAtBottom();
        }
        else if (canvasModes.activeSelf)
        {
            canvasModes.SetActive(false);
            garage.SetActive(true);
            canvasCars.SetActive(true);
            AdsManager.Instance.ShowBannerAtTop();
            AdsManager.Instance.ShowAppLovin();
        }

    }
}
