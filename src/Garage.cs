/*
 * Shows one car model at a time with its matching price tag and lets the player buy cars with
 * coins stored in PlayerPrefs. The selected index lives in the static currentCar and is saved
 * under "currentcar". Ownership is saved as flags "car1" to "car9". Start restores the selection,
 * hides every model and tag, shows the selected pair, then hides the tags of cars already bought;
 * next and Prev repeat that pattern after moving the index. The car1 to car9 buttons take coins
 * and set a flag, or open the in-app dialog when the balance is short. Update spins this object
 * each frame and keeps carPrice in step with the current index.
 */
using UnityEngine;

public class Garage : MonoBehaviour
{

    /// <summary>
    /// Car models, indexed in step with price; after any selection change only the entry at
    /// currentCar is left active.
    /// </summary>
    public GameObject[] cars;
    /// <summary>
    /// Static, so every Garage shares the selection and it outlives scene loads; next and Prev also
    /// write it to PlayerPrefs on every change.
    /// </summary>
    public static int currentCar;
    /// <summary>
    /// Price tags parallel to cars. Indices 1 to 9 are addressed directly below, so this needs at
    /// least ten entries. Index 0 has no purchase method or ownership flag, so its tag is only
    /// hidden when another car is selected.
    /// </summary>
    public  GameObject[] price;
    public GameObject _nextButn;
    public GameObject _prevButn;
    public GameObject InappPanel;
    public GameObject InappDialogPanel;
    /// <summary>
    /// Cost of the car at currentCar, refreshed every frame by Update from the same constants the
    /// car1 to car9 methods charge.
    /// </summary>
    public int carPrice;
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run selects car 0. A stored
        // value outside the bounds of cars or price makes the indexing below throw
        // IndexOutOfRangeException.
        currentCar = PlayerPrefs.GetInt("currentcar");
        // Hiding every model and tag before showing the selected pair leaves exactly one car
        // visible, whatever state the scene was saved in.
        foreach (GameObject car in cars)
        {
            car.SetActive(false);
        }
        foreach (GameObject priceTag in price)
        {
            priceTag.SetActive(false);
        }

        cars[currentCar].SetActive(true);
        price[currentCar].SetActive(true);

        PlayerPrefs.GetInt("car1");
        PlayerPrefs.GetInt("car2");
        PlayerPrefs.GetInt("car3");
        PlayerPrefs.GetInt("car4");
        PlayerPrefs.GetInt("car5");
        PlayerPrefs.GetInt("car6");
        PlayerPrefs.GetInt("car7");
        PlayerPrefs.GetInt("car8");
        PlayerPrefs.GetInt("car9");
        // A flag of 1 means the car was bought. These checks run after the selected tag is turned
        // on, so an owned current car ends up with no price showing; tags of unselected cars are
        // already off.
        if (PlayerPrefs.GetInt("car1") == 1)
        {
            price[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car2") == 1)
        {
            price[2].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car3") == 1)
        {
            price[3].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car4") == 1)
        {
            price[4].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car5") == 1)
        {
            price[5].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car6") == 1)
        {
            price[6].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car7") == 1)
        {
            price[7].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car8") == 1)
        {
            price[8].SetActive(false);
        }
        if (PlayerPrefs.GetInt("car9") == 1)
        {
            price[9].SetActive(false);
        }
    }
   void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            InappPanel.SetActive(false);
        }
        // This runs every frame, so button visibility follows any index change made by next or
        // Prev. At index 0 only _prevButn shows, at 9 or more only _nextButn shows, and between
        // them both are hidden.
        if (currentCar <= 0)
        {
            _prevButn.SetActive(true);
            _nextButn.SetActive(false);
        }
        else if (currentCar >= 9)
        {
            print("JORDAN");
            _prevButn.SetActive(false);
            _nextButn.SetActive(true);
        }
        else
        {
            _prevButn.SetActive(false);
            _nextButn.SetActive(false);
        }
        // Adds half a degree of yaw per frame, so the spin rate tracks the frame rate; at 60
        // frames per second that is 30 degrees per second.
        transform.eulerAngles += new Vector3(0, 0.5f, 0);

        // Mirrors the cost charged by the matching carN method. Index 0 matches no case, so there
        // carPrice keeps its last value.
        if (currentCar ==1)
        {
            carPrice = 10000;
        }
        if (currentCar == 2)
        {
            carPrice = 50000;
        }
        if (currentCar == 3)
        {
            carPrice = 100000;
        }
        if (currentCar == 4)
        {
            carPrice = 150000;
        }
        if (currentCar == 5)
        {
            carPrice = 200000;
        }
        if (currentCar == 6)
        {
            carPrice = 250000;
        }
        if (currentCar == 7)
        {
            carPrice = 300000;
        }
        if (currentCar == 8)
        {
            carPrice = 350000;
        }
        if (currentCar == 9)
        {
            carPrice = 400000;
        }

    }
    public void next()
    {
        // The upper bound comes from cars.Length, so adding cars past index 9 requires price to
        // grow with it. At the last index the call does nothing.
        if (currentCar < cars.Length - 1)
        {
            currentCar++;
            foreach (GameObject car in cars)
            {
                car.SetActive(false);
            }
            foreach (GameObject priceTag in price)
            {
                priceTag.SetActive(false);
            }
            print(currentCar);
            price[currentCar].SetActive(true);
            cars[currentCar].SetActive(true);
            // Saving on every step lets Start restore this car the next time the scene loads.
            PlayerPrefs.SetInt("currentcar", currentCar);
            // Same ownership pass as Start. It has to follow the SetActive(true) above, or a
            // bought car's tag would reappear.
            if (PlayerPrefs.GetInt("car1") == 1)
            {
                price[1].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car2") == 1)
            {
                price[2].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car3") == 1)
            {
                price[3].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car4") == 1)
            {
                price[4].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car5") == 1)
            {
                price[5].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car6") == 1)
            {
                price[6].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car7") == 1)
            {
                price[7].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car8") == 1)
            {
                price[8].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car9") == 1)
            {
                price[9].SetActive(false);
            }
        }
    }
   

    public void Prev()
    {
        // At index 0 the call does nothing, so the index never goes negative.
        if (currentCar > 0)
        {
            currentCar--;
            PlayerPrefs.SetInt("currentcar",currentCar);
            foreach (GameObject car in cars)
            {
                car.SetActive(false);
            }
            foreach (GameObject priceTag in price)
            {
                priceTag.SetActive(false);
            }
            print(currentCar);
            price[currentCar].SetActive(true);
            cars[currentCar].SetActive(true);
            if (PlayerPrefs.GetInt("car1") == 1)
            {
                price[1].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car2") == 1)
            {
                price[2].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car3") == 1)
            {
                price[3].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car4") == 1)
            {
                price[4].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car5") == 1)
            {
                price[5].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car6") == 1)
            {
                price[6].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car7") == 1)
            {
                price[7].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car8") == 1)
            {
                price[8].SetActive(false);
            }
            if (PlayerPrefs.GetInt("car9") == 1)
            {
                price[9].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Purchase for car 1. With 12000 coins the check passes, flag car1 becomes 1, the tag is
    /// hidden and coins drop to 2000. With 9000 nothing is charged, and the in-app dialog opens
    /// along with an AdsManager banner call.
    /// </summary>
    public void car1()
    {
       
        if (PlayerPrefs.GetInt("coins") >= 10000)
        {
            PlayerPrefs.SetInt("car1", 1);
            price[1].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 10000);

        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    /// <summary>
    /// Same pattern as car1 with a cost of 50000; car3 to car9 follow it with the costs listed in
    /// Update.
    /// </summary>
    public void car2()
    {
        if (PlayerPrefs.GetInt("coins") >= 50000)
        {
            PlayerPrefs.SetInt("car2", 1);
            price[2].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 50000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    public void car3()
    {
        if (PlayerPrefs.GetInt("coins") >= 100000)
        {
            PlayerPrefs.SetInt("car3", 1);
            price[3].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 100000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    public void car4()
    {
        if (PlayerPrefs.GetInt("coins") >= 150000)
        {
            PlayerPrefs.SetInt("car4", 1);
            price[4].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 150000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    public void car5()
    {
        if (PlayerPrefs.GetInt("coins") >= 200000)
        {
            PlayerPrefs.SetInt("car5", 1);
            price[5].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    public void car6()
    {
        if (PlayerPrefs.GetInt("coins") >= 250000)
        {
            PlayerPrefs.SetInt("car6", 1);
            price[6].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 250000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    public void car7()
    {
        if (PlayerPrefs.GetInt("coins") >= 300000)
        {
            PlayerPrefs.SetInt("car7", 1);
            price[7].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 300000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    public void car8()
    {
        if (PlayerPrefs.GetInt("coins") >= 350000)
        {
            PlayerPrefs.SetInt("car8", 1);
            price[8].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 350000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }
    public void car9()
    {
        if (PlayerPrefs.GetInt("coins") >= 400000)
        {
            PlayerPrefs.SetInt("car9", 1);
            price[9].SetActive(false);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 400000);
        }
        else
        {
            InappDialogPanel.SetActive(true);
            AdsManager.Instance.ShowBannerAtTopLeft();
        }
    }

    /// <summary>
    /// Loads the scene named s_2 through the synchronous Application.LoadLevel call; that scene
    /// must be in the build settings.
    /// </summary>
    public void StartGame()
    {
        Application.LoadLevel("s_2");
    }
}
