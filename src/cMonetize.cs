/*
 * Plays an advertisement through Unity Ads' parameterless Advertisement.Show.
 */
using UnityEngine.Advertisements;

public static class cMonetize {

    public static void ShowAds() {
        Advertisement.Show();
    }
}
