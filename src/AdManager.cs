/*
 * Keeps an ad helper alive across scene loads and passes ShowAd and isShowing straight through to
 * Unity Ads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    private bool shown;

    IEnumerator Start()
    {
        DontDestroyOnLoad(gameObject);
        // Polls every half second until ads are initialized and ready, then the coroutine simply
        // ends.
        while (!Advertisement.isInitialized || !Advertisement.IsReady())
        {
            // Wait a half second and re-check until initialized.
            yield return new WaitForSeconds(.5f);
        }
    }

    void Update()
    {

    }

    public void ShowAd()
    {
        Advertisement.Show();
     }

    public bool isShowing()
    {
        return Advertisement.isShowing;
    }
}
