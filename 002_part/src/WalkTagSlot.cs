/*
 * Shows one cell of a recycled, horizontally scrolling character picker: each slot object, named
 * by its starting index, steps through a static list of character rows as the view camera moves.
 * Slots register on Start and only run Update between Show and Hide. Reset redraws model, name,
 * level and select buttons; selecting refreshes every slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Network;

public class WalkTagSlot
	:MonoBehaviour{
	
	UILabel mName;
	UILabel mLevel;
	UIButton mSelectButton;
	GameObject mSelectedButton;
	
	
	public SysTable.CHARACTER mData;
	UISprite mClass;
	
	//visual
	GameObject mModel;
	string mModelName;
	tk2dSpineAnimation mAnimation;
	
	Vector3 mSelectButtonPosition;
	
	bool mSelected;
	bool mIsChanged;
	
	/// <summary>
	/// Index into mDatas; parsed from the object name, so slot objects must be named with integers.
	/// </summary>
	public int mIndex;
	
	/// <summary>
	/// Shared by all slots and kept across scenes; SetData appends, so list order is display order.
	/// </summary>
	static public List<SysTable.CHARACTER> mDatas;
	static List<WalkTagSlot>mSlots;
	
	Transform mTransform;
	Transform mDraggableCamera;
	
	/// <summary>
	/// Clears the static list so calls after a scene change don't reach destroyed slots.
	/// </summary>
	void OnLevelWasLoaded(int level){
		mSlots = null;
	}
	static public void Show(){
		if(mSlots != null){
			for(int i = 0; i < mSlots.Count; ++i){
				if(mSlots[i].mModel != null){
					mSlots[i].mAnimation.enabled = true;
				}
				mSlots[i].enabled = true;
				mSlots[i].Update();
			}
		}
	}
	static public void Hide(){
		if(mSlots != null){
			for(int i = 0; i < mSlots.Count; ++i){
				if(mSlots[i].mModel != null){
					mSlots[i].mAnimation.enabled = false;
				}
				mSlots[i].enabled = false;
			}
		}
	}
	
	
	void Awake(){
		mTransform = transform;
		mIndex = int.Parse(name);
		mName = mTransform.FindChild("Name").GetComponent<UILabel>();
		mSelectButton = mTransform.FindChild("Info/SelectButton").GetComponent<UIButton>();
		mSelectedButton = mTransform.FindChild("Info/SelectedButton").gameObject;
		mLevel = mTransform.FindChild("Info/Level").GetComponent<UILabel>();
		mClass = mTransform.FindChild("Class").GetComponent<UISprite>();
		// Both buttons share this visible spot; Reset swaps them by moving the other far below
		// view.
		mSelectButtonPosition = mSelectedButton.transform.localPosition;
		
		mDraggableCamera = mTransform.parent.parent.parent.FindChild("View Camera");
		
		if(mDatas == null){
			mDatas = new List<SysTable.CHARACTER>();
		}
	}
	
	void Start(){
		if(mSlots == null){
			mSlots = new List<WalkTagSlot>();
		}
		mSlots.Add(this);
		enabled = false;
	}
	
	static public void ResetSlots(){
		if(mSlots != null){
			for(int i = 0; i < mSlots.Count; ++i){
				mSlots[i].Reset();
			}
		}
	}
	/// <summary>
	/// Slots are spaced 208 apart and 211 + 829.5 is about five spacings, so passing either bound
	/// jumps five indices. Example: slot 0 at x 0, camera at 212: offset 212, index 5, x 1040, new
	/// offset -828.
	/// </summary>
	void Update(){
		//drag camera
		float offset = mDraggableCamera.localPosition.x - mTransform.localPosition.x;
		
		if(offset > 211f){
			mIndex += 5;
			// Past the data's end the jump is undone.
			if(mIndex >= mDatas.Count){
				mIndex -= 5;
			}else{
				mIsChanged = false;
			}
		}else if(offset < (0 - 829.5f) ){
			mIndex -= 5;
			if(mIndex < 0){
				mIndex += 5;
			}else{
				mIsChanged = false;
			}
		}
		// Forces a redraw when this slot's selected state disagrees with the account's selection.
		if(mData != null && mIsChanged == true){
			if(Account.Instance.SelectWalkTagCharacter != null){
				if(mData.ID != Account.Instance.SelectWalkTagCharacter.Data.ID && mSelected == true){
					mIsChanged = false;
				}else if(mData.ID == Account.Instance.SelectWalkTagCharacter.Data.ID && mSelected == false){
					mIsChanged = false;
				}
			}else{
				mIsChanged = false;
			}
		}
		if(mIsChanged == false){
			Vector3 position = mTransform.localPosition;
			position.x = mIndex * 208;
			position.y = 0;
			position.z = 0;
			mTransform.localPosition = position;
			mIsChanged = true;
			Reset();
		}
	}
	
	static public void ClearDatas(){
		mDatas.Clear();
	}
	static public void SetData(int id){
		mDatas.Add(SysTable.Get<SysTable.CHARACTER>(id));
	}
	
	/// <summary>
	/// An index past the data hides the slot only if it is below 5, the case of fewer rows than
	/// starting slots.
	/// </summary>
	public void Reset(){
		if(mDatas.Count > mIndex){
			mData = mDatas[mIndex];
			if(gameObject.activeSelf == false){
				gameObject.SetActive(true);
			}
		}else{
			if(mIndex < 5){
				mData = null;
				if(gameObject.activeSelf == true){
					gameObject.SetActive(false);
				}
			}
		}
		
		if(mData != null){
			mClass.spriteName = Helper.GetClassIconName(mData.CharacterClass);
			bool isCreateModel = true;
			// Same model name keeps the existing model rather than rebuilding it.
			if(mModel != null){
				//destroy model
				if(mModelName != mData.ModelName){
					Destroy(mModel);
					mModel = null;
					mAnimation = null;
				}else{
					isCreateModel = false;
				}
			}
			if(isCreateModel == true){
				//create model
				mModelName = mData.ModelName;
				mModel = Helper.CreateCharacterModel(mModelName);
				if(mModel != null){
					mAnimation = mModel.GetComponent<tk2dSpineAnimation>();
					if(mAnimation.HasAnimation("STAY")){
						mAnimation.animationName = "STAY";
					}else{
						mAnimation.animationName = "Stay";
					}
					// Restores the pre-parenting local scale, since reparenting alone adjusts it
					// to keep world scale.
					Vector3 scale = mModel.transform.localScale;
					mModel.transform.parent = transform;
					mModel.transform.localPosition = new Vector3(3.0f, -27.0f, -10.0f);
					mModel.transform.localScale = scale;
					if(mData.ID == 20){
						mModel.GetComponent<tk2dSpineSkeleton>().SetSkin("Basic");
					}
				}
			}
			
			//set name
			mName.text = mData.Name;
			mLevel.text = (Account.Instance.GetCharacterLv(mData.ID)).ToString();
			//set status
			mSelectButton.isEnabled = true;
			
			// A selection with ID 0 marks no slot.
			if((Account.Instance.SelectWalkTagCharacter != null) && 
				Account.Instance.SelectWalkTagCharacter.Data.ID != 0 && Account.Instance.SelectWalkTagCharacter.Data.ID == mData.ID){
				//selected
				mSelected = true;
				mSelectedButton.transform.localPosition = mSelectButtonPosition;
				mSelectButton.transform.localPosition = new Vector3(0.0f, -100000.0f, 0.0f);
			}else{
				//no selected
				mSelected = false;
				mSelectButton.transform.localPosition = mSelectButtonPosition;
				mSelectedButton.transform.localPosition = new Vector3(0.0f, -100000.0f, 0.0f);
			}
		}
	}

	/// <summary>
	/// Creates the selection on first use, stores the ID in prefs and resets every slot so the
	/// previous choice's buttons flip back.
	/// </summary>
	void SelectCharacter(){
		if(Account.Instance.SelectWalkTagCharacter == null){
			Account.Instance.SelectWalkTagCharacter = new CharacterData();
		}
		Account.Instance.SelectWalkTagCharacter.SetCharacter(mData.ID);
		
		//save prefs
		AHPlayerPrefs.SetInt("SelectWalkTagCharacterID", mData.ID);
		AHPlayerPrefs.Save ();
		Account.Instance.SendWalkTagCharacterID = true;
		ResetSlots();
	}
}
