/*
 * A recycled row in the scrolling main-task list. Each slot is named by its starting index and
 * registers in the static mSlots list. Update watches the draggable panel's y and, once it is
 * scrolled far enough, jumps the row 603 units and shifts its index by 9, so the same rows cover
 * the whole list. Clearing mIsChanged makes the next Update redraw the row from
 * SRUserData.Instance.mMainTaskData. Buy costs 20 diamonds and Ok costs nothing. Both load the
 * maintask table into GetFun, which records the task, grants its reward, saves and reloads the
 * task data.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using System.IO;

public class SRMainTaskSlot : MonoBehaviour 
{
	public static List<SRMainTaskSlot> mSlots = null;
	
	public UILabel mTaskDesLabel;
	public UILabel mCoutnLabel;
	public UILabel mRewardLabel;// 奖励描述 
	public UISprite mProgressSprite;//进度条 
	public GameObject mNofunObj;//完成不了 
	public GameObject mGetObj;// 领取按钮
	UnityEngine.Transform mDraggablePanelTransform;
	UIDragPanelContents mDragPanelContents;
	Transform mTransform;
	public int mIndex ;
	bool mIsChanged;
	/// <summary>
	/// Holds the row's own y after Start. The first Update turns it into the panel's y minus that
	/// value, and each jump moves it by 603.
	/// </summary>
	float mStartListY;
	
	public string filePath;
	public string fileContent;
	public StreamReader file2;
	
	public static bool IsFinish;
	
	void Awake()
	{
		mTransform = transform;
		mDragPanelContents = GetComponent<UIDragPanelContents>();
		mIndex = int.Parse(name);
		mTaskDesLabel = mTransform.FindChild("mTaskDesLabel").GetComponent<UILabel>();
		mCoutnLabel = mTransform.FindChild("mCoutnLabel").GetComponent<UILabel>();
		mRewardLabel = mTransform.FindChild("mRewardLabel").GetComponent<UILabel>();
		mProgressSprite = mTransform.FindChild("mProgressSprite").GetComponent<UISprite>();
		mNofunObj = mTransform.FindChild("mNofunObj").gameObject;
		mGetObj = mTransform.FindChild("mGetObj").gameObject;
	}
	void Start () 
	{
		if(mSlots == null)
		{
			mSlots = new List<SRMainTaskSlot>();
		}
		mSlots.Add(this);
		mStartListY = mTransform.localPosition.y;
	}
	
	/// <summary>
	/// Needs mSlots created by a slot's Start. Marks every slot for redraw on its next Update.
	/// </summary>
	public static void ResetAll()
	{ 
		if (SRUserData.Instance.mMainTaskData.Count==0)
		{
			SRMainTaskWindow.Self.ShowEmpty();
		}
		for (int i=0;i<mSlots.Count;i++)
		{
			mSlots[i].mIsChanged = false;
		}
	}
	void Update () 
	{
		List<MainTaskSlot> mainTaskData = SRUserData.Instance.mMainTaskData;
		if(mDraggablePanelTransform == null)
		{
			mDraggablePanelTransform = mDragPanelContents.draggablePanel.transform;
			// For example, a row at y -134 with the panel at 0 gives 134. The scrolled amount is
			// then the panel's y minus 134.
			mStartListY = mDraggablePanelTransform.localPosition.y - mStartListY;
		}
		float scrolled = mDraggablePanelTransform.localPosition.y - mStartListY ;
		// The thresholds are exactly 603 apart, matching the jump. A row that jumps at just over
		// 201 lands just over -402, so it does not bounce back. A jump that would push the index
		// past the data is undone, and the row stays where it is.
		if(scrolled > 201)
		{	
			mIndex += 9;
			if(mIndex >= mainTaskData.Count)
			{
				mIndex -= 9;
			}
			else
			{
				Vector3 pos = mTransform.localPosition + new Vector3(0, -603, 0);
				// The z position is forced to -10 on every jump.
				pos.z = -10;
				mIsChanged = false;
				mTransform.localPosition = pos;
				mStartListY += 603;
			}
		}
		
		else if(scrolled < -402)
		{
			mIndex -= 9;
			if(mIndex < 0)
			{
				mIndex += 9;
			}
			else
			{
				Vector3 pos = mTransform.localPosition + new Vector3(0, 603, 0);
				pos.z = -10;
				mIsChanged = false;
				mTransform.localPosition = pos;
				mStartListY -= 603;
			}
		}
		
		
		
		
		if(mIsChanged == false)
		{
			mIsChanged = true;
			// A row whose index has no data is hidden only while the index is below 9; rows
			// further down keep their old content.
			if(mainTaskData.Count > mIndex)
			{
				Reset();
			}
			else if(mIndex < 9)
			{	
				gameObject.SetActive(false);
			}
		}
	}
	
	void Reset()
	{
		MainTaskSlot data =SRUserData.Instance.mMainTaskData[mIndex];
		
		// The count is clamped to maxcount before display, so the label and bar never exceed full.
		if(data.nowcount > data.maxcount)
		{
			data.nowcount = data.maxcount;
		}
		
		mTaskDesLabel.text = data.desc;
		mCoutnLabel.text = string.Format("({0}/{1})", data.nowcount, data.maxcount);
		mRewardLabel.text = data.rewardDesc;
		
		// The bar is 200 units wide when full; 3 of 4 gives a width of 150.
		mProgressSprite.transform.localScale = new Vector3(200f * ((float)data.nowcount / (float)data.maxcount), 29, 0);
		
		mNofunObj.SetActive(false);
		mGetObj.SetActive(false);
		// Shows the claim button when the task is complete but not yet finished, and mNofunObj
		// while it is incomplete. A finished task shows neither.
		if(data.nowcount >= data.maxcount &&
		   !data.isFinished)
		{
			mGetObj.SetActive(true); 
		}
		else if(!data.isFinished)
		{
			mNofunObj.SetActive(true);
		}
	}
	void Buy()
	{
		SysDlg_YesNo.Push("是否购买", "是否花费20颗钻石完成该任务", "确认", Buy1, "取消", null, 0, SysDlg.TimeoutAction.Yes);
	}
	void Buy1()
	{
		// When Cash is below 20, a message is shown, the task window closes, and nothing is spent.
		if (20>Account.Instance.Cash)
		{
			MessageWindow.Self.Show("通知",StringTable.Get(349),OutGameManager.Instance.gameObject, "GoGemShop", -30, "button_font_buy");
			SRMainTaskWindow.Self.Hide();
			return;
		}
		NetModuleLocal.db.NumDiamonds -= 20;
		NetModuleLocal.db.Save();
		StringReader reader = Helper.LoadTextAsset("Tables/maintask");
		fileContent = reader.ReadToEnd ();
		GetFun(fileContent);
		reader.Close();
		reader.Dispose ();	
	}
	void Ok()
	{
		StringReader reader = Helper.LoadTextAsset("Tables/maintask");
		fileContent = reader.ReadToEnd ();
		GetFun(fileContent);	
		reader.Close();
		reader.Dispose ();	
	}
	void GetFun(string _text)
	{
		if (_text==null)
		{
			return;
		}
		JsonData jd = JsonMapper.ToObject(_text);
		// IsFinish is reset and all rows are marked for redraw before the table is searched.
		IsFinish = false;
		ResetAll();
		for (int i=0;i<jd.Count;i++)
		{
			JsonData row = jd[i];
			string rowId = row["_id"].ToString();
			// Finds the table row whose _id matches this slot's task id. IsFinish is set when that
			// row's nextid equals its own position.
			if(SRUserData.Instance.mMainTaskData[mIndex].taskId.Equals(rowId))
			{
				if ((int)row["nextid"] == i)
				{
					IsFinish =true;
				}
				
				NetModuleLocal.db.MainTask[i] = SRUserData.Instance.mMainTaskData[mIndex].taskId;
				// 获得新的物品 
				SRUserData.Instance.FlushGameItem(jd[i]["reward"]); 
				NetModuleLocal.db.Save();
				break;
			}
		}
		// After the loop, the whole table text rebuilds the task data, and the task alert is then
		// refreshed.
		SRUserData.Instance.GetMainTaskFunc(_text);
		OutGameManager.Instance.FlushTaskAlert();
	}
}
