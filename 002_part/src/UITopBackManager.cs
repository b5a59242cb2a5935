/*
 * Registry of five background slots, filled by UITopBack instances according to their object
 * names.
 */
using UnityEngine;

public class UITopBackManager {
	static UITopBack[] mUITopBacks;
    public static void Add(UITopBack ui)
    {
        if(mUITopBacks == null)
        {
            mUITopBacks = new UITopBack[5];
        }

        // Only the names "Back0" to "Back4" are stored. Any other name is ignored, and a repeated
        // name replaces the earlier instance.
        if(ui.name == "Back0")
        {
            mUITopBacks[0] = ui;
        }
        else if(ui.name == "Back1")
        {
            mUITopBacks[1] = ui;
        }
        else if(ui.name == "Back2")
        {
            mUITopBacks[2] = ui;
        }
        else if(ui.name == "Back3")
        {
            mUITopBacks[3] = ui;
        }
        else if(ui.name == "Back4")
        {
            mUITopBacks[4] = ui;
        }
    }

    /// <summary>
    /// Returns the first slot whose object is inactive, or null when all five are active. Add must
    /// have filled every slot checked before the first free one.
    /// </summary>
    public static UITopBack Get()
    {
        for (int i = 0; i < mUITopBacks.Length; i++)
        {
            if (!mUITopBacks[i].gameObject.activeSelf)
            {
                return mUITopBacks[i];
            }
        }
        return null;
    }
}
