/*
 * Tears down in-game audio, pools and animation settings, then moves to the next scene. The scene
 * is Gate for guests, GameLoading when the second tutorial is pending, and OutGameLoading
 * otherwise.
 */
using UnityEngine;

public class GameUnloader : MonoBehaviour
{
    void Start()
    {
        var timeStart = Helper.GetTimeStamp();

        GameSystem.forceToEventLevel = false;
        tk2dSpineAnimation.frameRateThrottling = false;
        CCSound.OffLowPassFilters();
        CCSound.StopInGroup("sfx");
        CCSound.ClearSmoothVolume("$MainBGM$");
        // Pools are destroyed before the garbage sweep, so the objects they held can be collected.
        CCSys.DestroyPools();
        CCUtil.SweepGarbages();

        if (GameSystem.isGuestMode)
        {
            Application.LoadLevel("Gate");
        }
        else if (GameSystem.forceToTutorialLevel2)
        {
            Application.LoadLevel("GameLoading");
        }
        else
        {
            Application.LoadLevel("OutGameLoading");
            // The elapsed time covers only the teardown, because LoadLevel in this form doesn't
            // block here.
            Debug.Log("OutGameLoading spend=" + (Helper.GetTimeStamp() - timeStart));
        }
    }
}
