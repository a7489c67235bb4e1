/*
 * Swaps the intro video for the game canvas and intro text when playback passes 44 seconds or the
 * skip button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class VideoManager : MonoBehaviour
{
    public GameObject GameCanvas;
    public GameObject IntroVideo;
    public GameObject IntroText;
    public GameObject SkipPanel;
    // Update is called once per frame
    void Update()
    {
        // This is checked every frame, and the timer and the skip button make the same four
        // SetActive calls, so either route leaves the same objects shown.
        if(IntroVideo.GetComponent<VideoPlayer>().time > 44)
        {
            IntroVideo.SetActive(false);
            GameCanvas.SetActive(true);
            IntroText.SetActive(true);
            SkipPanel.SetActive(false);

        }

    }

    public void OnSkipButtonPressed()
    {
        IntroVideo.SetActive(false);
        GameCanvas.SetActive(true);
        IntroText.SetActive(true);
        SkipPanel.SetActive(false);
    }
}
