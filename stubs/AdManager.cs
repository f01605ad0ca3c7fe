// Stand-in for the ad service: it shows no ad; it counts and logs each that it would show.
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;
    public int adsShown;

    void Awake()
    {
        instance = this;
    }

    public void showAd()
    {
        adsShown++;
        Debug.Log("Ad " + adsShown + " would show here");
    }
}
