using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A slot of the character or the candymon shop list. As in the walk-tag list, the scene's five
/// slots, named by their first index, show every fifth entry of the list's shared data and move on
/// in steps of five as the list camera drags; Show and Hide run them only while the list is shown.
/// </summary>
public abstract class ListSlot<T> : MonoBehaviour where T : ListSlot<T>
{
	public const float WIDTH = 208f;

	static List<T> mSlots = new List<T>();

	UILabel mName;
	UILabel mLevel;
	UISprite mClass;
	GameObject mInfo;
	GameObject mSelectButton;
	GameObject mSelectedButton;
	GameObject mLevelUpButton;
	UILabel mLevelUpCost;
	tk2dSpineAnimation mAnimation;
	Transform mDraggableCamera;
	string mModelName;
	protected int mIndex;

	protected virtual void Awake()
	{
		Transform tm = transform;
		mIndex = int.Parse(name);
		mName = tm.FindChild("Name").GetComponent<UILabel>();
		mClass = tm.FindChild("Class").GetComponent<UISprite>();
		mInfo = tm.FindChild("Info").gameObject;
		mLevel = tm.FindChild("Info/Level").GetComponent<UILabel>();
		mSelectButton = tm.FindChild("Info/SelectButton").gameObject;
		mSelectedButton = tm.FindChild("Info/SelectedButton").gameObject;
		mLevelUpButton = tm.FindChild("Info/LevelUpButton").gameObject;
		mLevelUpCost = tm.FindChild("Info/LevelUpButton/Text").GetComponent<UILabel>();
		mDraggableCamera = tm.parent.parent.parent.FindChild("View Camera");
	}

	void Start()
	{
		mSlots.Add((T)this);
		enabled = false;
		Reset();
	}

	void OnDestroy()
	{
		mSlots.Remove((T)this);
	}

	void Update()
	{
		// A slot left more than a slot's width behind the camera jumps five places ahead, one four
		// widths ahead five back, within the list.
		float offset = mDraggableCamera.localPosition.x - transform.localPosition.x;
		if (offset > 211f && mIndex + 5 < Count)
		{
			mIndex += 5;
		}
		else if (offset < -829.5f && mIndex >= 5)
		{
			mIndex -= 5;
		}
		Reset();
	}

	public static void ResetSlots()
	{
		for (int i = 0; i < mSlots.Count; ++i)
		{
			mSlots[i].Reset();
		}
	}

	public static void Show()
	{
		Enable(true);
	}

	public static void Hide()
	{
		Enable(false);
	}

	static void Enable(bool enable)
	{
		for (int i = 0; i < mSlots.Count; ++i)
		{
			mSlots[i].enabled = enable;
			if (mSlots[i].mAnimation != null)
			{
				mSlots[i].mAnimation.enabled = enable;
			}
		}
	}

	void Reset()
	{
		gameObject.SetActive(mIndex < Count);
		if (mIndex < Count)
		{
			transform.localPosition = new Vector3(mIndex * WIDTH, 0f, 0f);
			Refresh();
		}
	}

	protected abstract int Count { get; }

	// Shows the entry at mIndex through SetView.
	protected abstract void Refresh();

	protected abstract GameObject CreateModel(string modelName);

	/// <summary>
	/// The model is made again only when the entry's model changes; level 0 (not owned) hides the
	/// level, the select buttons and the level-up, which costs costs[level] up to the last level.
	/// </summary>
	protected void SetView(string modelName, string title, string className, int level, bool selected, int[] costs)
	{
		if (mModelName != modelName)
		{
			if (mAnimation != null)
			{
				Destroy(mAnimation.gameObject);
			}
			mModelName = modelName;
			GameObject model = CreateModel(modelName);
			mAnimation = model.GetComponent<tk2dSpineAnimation>();
			mAnimation.enabled = enabled;
			Vector3 scale = model.transform.localScale;
			model.transform.parent = transform;
			model.transform.localPosition = new Vector3(3.0f, -27.0f, -10.0f);
			model.transform.localScale = scale;
		}
		mName.text = title;
		mClass.spriteName = Helper.GetClassIconName(className);
		mInfo.SetActive(level > 0);
		mLevel.text = level.ToString();
		mSelectButton.SetActive(!selected);
		mSelectedButton.SetActive(selected);
		mLevelUpButton.SetActive(level > 0 && level < costs.Length);
		mLevelUpCost.text = string.Format("{0:N0}", costs[Mathf.Min(level, costs.Length - 1)]);
	}
}
