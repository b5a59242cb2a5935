/*
 * Runs the loading scene before gameplay: it shows a rotating tip and a random loading image, then
 * reserves object pools for the level and finally starts the level load. Start either calls
 * FadeInDone at once (tutorial) or after a fade-in. FadeInDone builds the resource list and sets
 * resourceListBuilt, which lets Update begin. Update reserves pools in time-sliced steps through
 * ResourcesToLoading and, once they are done, picks the scene from the GameSystem flags and starts
 * an async load. The progress bar is weighted 95% for pool reservation and 5% for the async scene
 * load.
 */
using UnityEngine;

public class GameLoader : MonoBehaviour
{
    /// <summary>
    /// Set on every frame after ResourcesToLoading reports completion and cleared again in the same
    /// frame, so it acts as a per-frame trigger.
    /// </summary>
    bool loadingCompleted;
    UISlider uiSlider;
    UILabel uiTipText;
    /// <summary>
    /// Gate for Update; while false, no pool work runs and no level is loaded.
    /// </summary>
    bool resourceListBuilt;
    int TipsCount;
    /// <summary>
    /// Latches after the first level load so later frames with loadingCompleted set don't start
    /// another load.
    /// </summary>
    bool loadLevelRequested;

    void Start()
    {
        TipsCount = TipTexts.texts.Count;

        Helper.SetupResolutionUI_Size(800, 480);
        CCSound.Stop("bgm_lobby", 0.5f, 0f);

        // In the tutorial case the fade is skipped and resource building starts in Start itself.
        if (GameSystem.forceToTutorialLevel)
            FadeInDone();
        else
            CCSceneFade.FadeIn(0.2f, 0f, FadeInDone);

        var go = GameObject.Find("UI Root/Camera/ProgressBar");
        uiSlider = go.GetComponent<UISlider>();
        uiSlider.sliderValue = 0;

        uiTipText = GameObject.Find("UI Root/TipText").GetComponent<UILabel>();
		// The stored index cycles 0, 1, …, TipsCount, then back to 0. Values 0 and 1 both show the
		// first tip, and value n shows tip n-1. With 3 tips the sequence is 0→tip0, 1→tip0,
		// 2→tip1, 3→tip2, 0→tip0.
		int tipIndex = AHPlayerPrefs.GetInt("GameloaderIndex",0) + 1;
		if(tipIndex > TipsCount)
			tipIndex = 0;

		AHPlayerPrefs.SetInt("GameloaderIndex",tipIndex);

		if(tipIndex == 0)
		{
			uiTipText.text = TipTexts.GetText(0);
		}
		else
		{
			uiTipText.text = TipTexts.GetText(tipIndex -1);
		}
        // The int overload excludes the maximum, so r is 1 to 7 and selects loading_tuto01 through
        // loading_tuto07.
        int r = Random.Range(1, 8);
        GameObject.Find("UI Root/Texture").GetComponent<UITexture>().mainTexture = Resources.Load("UI/Loading/loading_tuto0" + r) as Texture;
    }

    void FadeInDone()
    {
        LoadResources();
    }

    void Update()
    {
        // Update does nothing until FadeInDone has built the list, which may be after a fade
        // delay.
        if (!resourceListBuilt)
            return;

        if (ResourcesToLoading.IsBusy)
        {
            // Each call reserves pools only until its default time budget runs out, so a long list
            // is spread across frames. Progress feeds the 95% share, with the level share at 0.
            ResourcesToLoading.Process();
            SetProgress(ResourcesToLoading.Progress, 0f);
        }
        else if (ResourcesToLoading.IsCompleted)
        {
            // Turns back on the allocation tracing that LoadResources switched off before
            // reserving pools.
            CCSys.traceNewAllocations = true;
            loadingCompleted = true;
        }

        if (loadingCompleted)
        {
            loadingCompleted = false;
            if (!loadLevelRequested)
            {
                loadLevelRequested = true;

                // The tutorial flag is cleared only here, after BuildResourceListToLoading has
                // already read it to pick TutorialLevelSequence. If it were cleared earlier, the
                // tutorial would get the normal sequence.
                if (GameSystem.forceToTutorialLevel)
                {
                    GameSystem.forceToTutorialLevel = false;
                    CCSceneManager.LoadLevelAsync("Tutorial", false);			
                }else if (GameSystem.forceToTutorialLevel2)
				{
                    GameSystem.forceToTutorialLevel2 = false;
                    CCSceneManager.LoadLevelAsync("Tutorial2", false);
				}
                else
                {					
                    // Only the InGame load registers this object as the async event listener. The
                    // tutorial loads don't, and they pass false as the second argument.
                    CCSceneManager.asyncEventListener = gameObject;
                    CCSceneManager.LoadLevelAsync("InGame");
                }
            }
        }
    }

    /// <summary>
    /// Holds the pool share full (p1 = 1) and fills the last 5% from the scene-load progress. For
    /// example, progress 0.4 gives 0.95 + 0.02 = 0.97.
    /// </summary>
    void AsyncLevelLoadingProgress(float progress)
    {
        SetProgress(1f, progress);
    }

    void AsyncLevelLoadingDone()
    {
        CCSceneManager.ActivateLoadedLevel();
    }

    void SetProgress(float p1, float p2)
    {
        // For example, pool progress 0.5 during reservation gives 0.475.
        uiSlider.sliderValue = p1 * 0.95f + p2 * 0.05f; //95:5
    }

    void LoadResources()
    {
        var timeBegin = Helper.GetTimeStamp();
        // Allocation tracing is off from here until Update sees ResourcesToLoading complete.
        CCSys.traceNewAllocations = false;
        CCUtil.SweepGarbages();
        // Clears the static path registry before the new level's pools and sequence are set up.
        iTweenPath.paths.Clear();

    
        BuildResourceListToLoading();
        resourceListBuilt = true;
        // Logs the time spent building the list and precaching the sequence; pool reservation
        // itself happens later in Update.
        Debug.Log("LoadResources spend=" + (Helper.GetTimeStamp() - timeBegin));
    }

    void BuildResourceListToLoading()
    {
        // Clearing first resets the cursor and the completed flag, so a repeat visit to this scene
        // starts the reservation over.
        ResourcesToLoading.Clear();
        // Each count is the number of instances to reserve. Add lowercases names and keeps the
        // larger count for a repeated name. Process adds 3 to any count of 5 or more, so
        // coin_item_coin reserves 103.
        ResourcesToLoading.Add("point_item_fever01", 24);
        ResourcesToLoading.Add("point_item_fever02", 24);
        ResourcesToLoading.Add("point_item_fever03", 24);
        ResourcesToLoading.Add("point_item_fever04", 24);
        ResourcesToLoading.Add("point_item_megacandy01", 6);
        ResourcesToLoading.Add("point_item_megacandy02", 6);
        ResourcesToLoading.Add("point_item_supercandy01", 6);
        ResourcesToLoading.Add("point_item_supercandy02", 6);
        ResourcesToLoading.Add("point_item_candy08", 24);
        ResourcesToLoading.Add("fx/partner_skull-fx", 1);
        ResourcesToLoading.Add("esitem_ac_rocket", 2);
        ResourcesToLoading.Add("esitem_ac_superprotect", 2);
        ResourcesToLoading.Add("esitem_coin_coin01", 5);
        ResourcesToLoading.Add("esitem_coin_coin02", 5);
        ResourcesToLoading.Add("esitem_coin_coin03", 5);
        ResourcesToLoading.Add("esitem_point_candy01", 5);
        ResourcesToLoading.Add("esitem_point_candy02", 5);
        ResourcesToLoading.Add("esitem_point_candy03", 5);
        ResourcesToLoading.Add("esitem_point_candy04", 5);
        ResourcesToLoading.Add("coin_item_ultracoin", 10);
        ResourcesToLoading.Add("coin_item_bigcoin", 10);
        ResourcesToLoading.Add("coin_item_coin", 100);
        ResourcesToLoading.Add("boss_witch", 1);
        ResourcesToLoading.Add("common/shadow", 4);
        ResourcesToLoading.Add("common/water-swim", 1);
        ResourcesToLoading.Add("common/rail", 4);
        ResourcesToLoading.Add("common/bubbletailer", 10);
        ResourcesToLoading.Add("common/waterswim", 4);
        ResourcesToLoading.Add("att_firework", 6);
        ResourcesToLoading.Add("tail_01", 10);
        ResourcesToLoading.Add("tail_02", 10);
        ResourcesToLoading.Add("tail_03", 10);
        ResourcesToLoading.Add("tail_04", 10);
        ResourcesToLoading.Add("tail_05", 10);
        ResourcesToLoading.Add("tail_07", 10);
        ResourcesToLoading.Add("tail_10", 10);
        ResourcesToLoading.Add("tail_bodyguard", 6);
        ResourcesToLoading.Add("tail_creeper", 6);
        ResourcesToLoading.Add("tail_doublecoin", 6);
        ResourcesToLoading.Add("tail_tsunami", 6);

        // Only one of the two background sets is reserved, chosen by GameSettings.HighSpec.
        if ( false==GameSettings.HighSpec)
        { // 저사양 1GB 31,408 KB (Task Manager)
            ResourcesToLoading.Add("backgrounds/backgroundset_lowspec", 1);
        }else{  // 고사양 567,108 KB (Task Manager)
                ResourcesToLoading.Add("backgrounds/backgroundset", 1);
        }
        ResourcesToLoading.Add("backgrounds/hud", 1);
        ResourcesToLoading.Add("fx/bodyguard", 2);
        ResourcesToLoading.Add("fx/bosshurdlemarker_01", 4);
        ResourcesToLoading.Add("fx/bosshurdlemarker_02", 4);
        ResourcesToLoading.Add("fx/character-run-fx-spark-01", 4);
        ResourcesToLoading.Add("fx/character-run-fx-spark-02", 4);
        ResourcesToLoading.Add("fx/character-run-fx", 3);
        ResourcesToLoading.Add("fx/circle-shild", 1);
        ResourcesToLoading.Add("fx/colabottle0", 1);
        ResourcesToLoading.Add("fx/jet_bubble_pet", 1);
        ResourcesToLoading.Add("fx/colacanfx0", 1);
        ResourcesToLoading.Add("fx/doublejump_fx", 2);
        ResourcesToLoading.Add("fx/fire_rush", 2);
        ResourcesToLoading.Add("fx/fx-clear", 5);
        ResourcesToLoading.Add("fx/fx_greenstar", 4);
        ResourcesToLoading.Add("fx/fx_hurdle_boom_2_2", 24);
        ResourcesToLoading.Add("fx/fx_hurdle_boom_3_4", 24);
        ResourcesToLoading.Add("fx/fx_item_light", 4);
        ResourcesToLoading.Add("fx/fx_item_pinkstar", 4);
        ResourcesToLoading.Add("fx/fx_item_redstar", 4);
        ResourcesToLoading.Add("fx/heckler-lighting-fx", 4);
        ResourcesToLoading.Add("fx/hurdle-boom-star", 16);
        ResourcesToLoading.Add("fx/hurdle_candy_high_boom", 4);
        ResourcesToLoading.Add("fx/hurdle_candy_low_boom", 4);
        ResourcesToLoading.Add("fx/hurdle_icem_fx", 4);
        ResourcesToLoading.Add("fx/jellyball", 2);
        ResourcesToLoading.Add("fx/jump_fx", 3);
        ResourcesToLoading.Add("fx/fx_hit_character", 8);
        ResourcesToLoading.Add("fx/fx_hit_character_s", 4);
        ResourcesToLoading.Add("fx/obj_cage02-bottle_fx_", 2);
        ResourcesToLoading.Add("fx/partner_box2_fx_firing", 3);
        ResourcesToLoading.Add("fx/partner_box2_fx_power_01", 3);
        ResourcesToLoading.Add("fx/partner_box2_fx_power_02", 3);
        ResourcesToLoading.Add("fx/partner_box2_light_01_fx", 3);
        ResourcesToLoading.Add("fx/partner_box2_light_02_fx", 3);
        ResourcesToLoading.Add("fx/partner_eley_fx_change", 3);
        ResourcesToLoading.Add("fx/partner_eley_fx_firing", 3);
        ResourcesToLoading.Add("fx/partner_owl_fx_firing_01", 3);
        ResourcesToLoading.Add("fx/partner_owl_fx_power_01", 3);
        ResourcesToLoading.Add("fx/partner_owl_fx_power_02", 3);
        ResourcesToLoading.Add("fx/partner_owl_light_01_fx", 3);
        ResourcesToLoading.Add("fx/partner_owl_light_02_fx", 3);
        ResourcesToLoading.Add("fx/partner_penguin_fx_firing", 3);
        ResourcesToLoading.Add("fx/partner_penguin_fx_power_01", 3);
        ResourcesToLoading.Add("fx/partner_penguin_fx_power_02", 3);
        ResourcesToLoading.Add("fx/partner_penguin_light_01_fx", 3);
        ResourcesToLoading.Add("fx/partner_penguin_light_02_fx", 3);
        ResourcesToLoading.Add("fx/tailerbubble", 20);
        ResourcesToLoading.Add("fx/tail_creeper-woodchip", 22);
        ResourcesToLoading.Add("fx/takeitem_b01", 100);
        ResourcesToLoading.Add("fx/takeitem_b02", 50);
        ResourcesToLoading.Add("fx/takeitem_b03", 50);
        ResourcesToLoading.Add("fx/takeitem_w01", 100);
        ResourcesToLoading.Add("fx/takeitem_w02", 50);
        ResourcesToLoading.Add("fx/takeitem_w03", 50);
        ResourcesToLoading.Add("fx/takeitem_y01", 100);
        ResourcesToLoading.Add("fx/takeitem_y02", 50);
        ResourcesToLoading.Add("fx/takeitem_y03", 50);
        ResourcesToLoading.Add("fx/tsunami", 2);
        ResourcesToLoading.Add("fx/wing", 2);
      
        ResourcesToLoading.Add("fx/fx_tailer_goal_clash" , 2);
        ResourcesToLoading.Add("fx/fx_fishtank" , 2);
        ResourcesToLoading.Add("fx/fx_fishtank_orange" ,2);

        ResourcesToLoading.Add("common/waterswim_orange" , 2);
        ResourcesToLoading.Add("fx/enter water",2);
        ResourcesToLoading.Add("fx/enter water_orange",2);
        ResourcesToLoading.Add("fx/eventitem_take",2);




        // The sequence is chosen after the pool list, using the same flags that Update reads
        // later. Tutorial takes precedence over event, and anything else gets the normal level
        // sequence.
        if (GameSystem.forceToTutorialLevel)
        {
            GameSystem.Giftnum =1;
            GameSystem.Instance.SetSequence("TutorialLevelSequence");

        }
        else if (GameSystem.forceToEventLevel)
        {
            GameSystem.Instance.SetSequence("EventLevelSequence");
        }
        else
        {
            GameSystem.Instance.SetSequence("LevelSequence");
            // Only the normal level sequence advances to its next sheet before precaching.
            CCRtSequence.NextSheet();
		}

		// Precaches whichever sequence was just set, during FadeInDone and before Update starts
		// reserving pools.
		GameSystem.Instance.Sequence.Precache ();
    }
}
