// A plain stand-in for the ad script, as no ad network can be reached here: Starst() counts in
// PlayerPrefs "ad", which playerScript wraps from 2 back to 0, and prints that an ad would show.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public void Starst()
    {
        PlayerPrefs.SetInt("ad", PlayerPrefs.GetInt("ad") + 1);
        print("an interstitial ad would show here (ad " + PlayerPrefs.GetInt("ad") + ")");
    }
}
