/*
 * Fades a full-screen Image between clear and opaque. StartFadeIn and StartFadeOut set the
 * direction and enable Update, which steps the alpha each frame until it reaches 1 or 0 and then
 * sets FadingInDone or FadingOutDone. Callers such as the finish popup coroutine poll these flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : MonoBehaviour {

    public Image Fader;
    public float FadeSpeed = 0.1f;
    public bool StartWithFadeOut = true;
    public bool FadingIn;
    public bool FadingOut;
    public bool StartFadedIn;
    public bool FadingInDone;
    public bool FadingOutDone;

    private Color FC;
	// Use this for initialization
	void Start () {
        // Update runs only while a fade is in progress.
        enabled = false;
        FC = Fader.color;
        FC.a = 0f;
        if (StartWithFadeOut)
        {
            FC.a = 0.99f;
            Fader.color = FC;
            StartFadeOut();
        }

        // StartFadedIn leaves the screen nearly opaque without starting a fade.
        if (StartFadedIn)
        {
            FC.a = 0.99f;
            Fader.color = FC;
        }
        Fader.color = FC;
    }

    public void StartFadeIn()
    {
        FadingIn = true;
        FadingOut = false;
        FadingInDone = false;
        FadingOutDone = false;
        Fader.enabled = true;
        enabled = true;
    }

    public void StartFadeOut()
    {
        FadingIn = false;
        FadingOut = true;
        FadingInDone = false;
        FadingOutDone = false;
        Fader.enabled = true;
        enabled = true;
    }

    public void SetAlphaZero() {
        FC = Fader.color;
        FC.a = 0;
        Fader.color = FC;
        FadingOutDone = true;
        FadingIn = false;
        FadingOut = false;
        Fader.enabled = false;
        enabled = false;
    }

	// Update is called once per frame
	void Update () {
        FC = Fader.color;
        if (FadingIn)
        {
            // Fading in is slower than fading out. With FadeSpeed 0.1, alpha rises 0.05 a frame,
            // so 0 to 1 takes 20 frames, while it falls 0.2 a frame and so drops from 0.99 to 0 in
            // 5 frames.
            FC.a += FadeSpeed / 2;
        }
        if (FadingOut)
        {
            FC.a -= FadeSpeed * 2;
        }
        Fader.color = FC;

        if (FC.a <= 0)
        {
            if (FadingOut)
            {
                FadingOutDone = true;
                FadingIn = false;
                FadingOut = false;
                Fader.enabled = false;
                enabled = false;
            }
        }
        // After a fade-in the Image stays enabled, so the screen remains covered until a fade-out.
        if (FC.a >= 1)
        {
            if (FadingIn)
            {
                FadingInDone = true;
                FadingIn = false;
                FadingOut = false;
                enabled = false;
            }
        }
    }

    /// <summary>
    /// Asks AdsHandler to load an ad, and logs the call to analytics when an analytics instance
    /// exists.
    /// </summary>
    public void ShowAdvertisement()
    {
        Debug.Log("SHOW ADVERTISEMENT!");
        AdsHandler.Instance.LoadAd();

        if (GoogleAnalyticsV4.instance != null)
        {
            GoogleAnalyticsV4.instance.LogEvent("Ads", "Interstitial", "Called", 1);
        }
    }
}
