/*
 * Quit confirmation window for the startup screen, reached through the static Self that Awake sets
 * before hiding the window. Show toggles its visibility. Quit runs once, fading the music and the
 * scene before exiting, and afterwards Hide no longer closes the window.
 */
using UnityEngine;

public class GameGateQuitWindow : MonoBehaviour
{
    public static GameGateQuitWindow Self;

    private bool quitRequested;

    void Awake()
    {
        Self = this;
        Hide();
    }

    public void Show()
    {

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void Quit()
    {
        if (quitRequested)
        {
            return;
        }

        quitRequested = true;
        CCSoundSource bgm = CCSound.GetBGMSource();
        if (bgm != null)
        {
            bgm.SetSmoothVolume(0f, 0.5f, 0f);
        }
        CCSceneFade.FadeOut(0.5f, 0f, delegate
        {
            Application.Quit();
        });
    }

    private void Hide()
    {
        if (quitRequested)
        {
            return;
        }

        gameObject.SetActive(false);
    }
}
