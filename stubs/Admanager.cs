// Stand-in for the game's ad service, which cannot be had here: it shows no ad and,
// as the closing of the interstitial does, quits the game.
using UnityEngine;

public class Admanager : MonoBehaviour {
    public void showInterAds() {
        Application.Quit();
    }
}
