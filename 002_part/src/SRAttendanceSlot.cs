/*
 * One day of the 7-day sign-in row. Each slot registers in the static mSlots in Awake, takes its
 * index from its name, and redraws on the Update after ResetAll marks it. The reward comes from
 * the special or the normal set, chosen by SRUserData.Instance.isspecial, and the stored "getday"
 * count decides whether the day shows as taken or available.
 */
using UnityEngine;
using System.Collections.Generic;

public class SRAttendanceSlot : MonoBehaviour
{	
	public static List<SRAttendanceSlot> mSlots = null;
	public int mIndex;
	bool mIsChanged;

    public int days;
    public UISprite mRewardIconSprite;
    public UILabel mCountLabel;
    public GameObject mGetedObj;
    public GameObject mCanIconObj;

    void Awake()
	{
		if(mSlots == null)
		{
			mSlots = new List<SRAttendanceSlot>();
		}
		mSlots.Add(this);
		mIndex = int.Parse(name);
		mRewardIconSprite = transform.FindChild("mRewardIconSprite").GetComponent<UISprite>();
		mCountLabel = transform.FindChild("mCountLabel").GetComponent<UILabel>();
		mGetedObj = transform.FindChild("mGetedObj").gameObject;
		mCanIconObj = transform.FindChild("mCanIconObj").gameObject;
	}

	// Use this for initialization
	void Start()
	{	
	}
	
	public static void ResetAll()
	{
		// Requires at least one slot's Awake to have run, since mSlots starts null.
		for(int i = 0; i < mSlots.Count; i++)
		{
			mSlots[i].mIsChanged = true;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if(mIsChanged)
		{
			mIsChanged = false;
            if (SRUserData.Instance.isspecial==1)
            {
                ReSet(SRUserData.Instance.mSpecialAttendanceRewardData[mIndex]);
            }
            else
            {
                ReSet(SRUserData.Instance.mNormalAttendanceRewardData[mIndex]);
            }
		}


	}

    public void ReSet(AttendanceRewardArrs _data)
    {
        days = PlayerPrefs.GetInt("getday", 0);
        // Only the first reward of the day is shown.
        mCountLabel.text = "X" + _data.mRewardList[0].count;
        mGetedObj.SetActive(false);
        mCanIconObj.SetActive(false);
        // Example: getday 3 marks slots 0 to 2 as taken and slot 3 as available; later slots show
        // neither.
        if (days > mIndex)
        {
            mGetedObj.SetActive(true);
        }
        else if (days == mIndex)
        {
                mCanIconObj.SetActive(true);
        }

        string collectImage = string.Empty;
        switch (_data.mRewardList[0].type)
        {
            case "001":
                collectImage = "add_gold_icon";
                mRewardIconSprite.transform.localScale = new Vector3(49, 47, 0);
                break;
            case "002":
                collectImage = "add_cry_icon";
                mRewardIconSprite.transform.localScale = new Vector3(43, 34, 0);
                break;
            case "003":
                collectImage = "add_box_icon";
                mRewardIconSprite.transform.localScale = new Vector3(47, 43, 0);
                break;
            default:
                break;
        }
        // The seventh slot, index 6, always shows the large box icon with its count hidden,
        // whatever its first reward type.
        if (mIndex == 6)
        {
            collectImage = "add_box_icon";
            mCountLabel.gameObject.SetActive(false);
            mRewardIconSprite.transform.localScale = new Vector3(78, 74, 0);
        }

        mRewardIconSprite.spriteName = collectImage;

    }

}
