/*
 * An obstacle whose life runs through a pool. Spawn registers it with HurdleManager and calls
 * Show, which picks its motion type from the object name and sets up the entry animation; Update
 * then drives that motion until mNeedUpdate is cleared. Collision uses a box measured once in
 * Awake from the collider, which is then destroyed, so HurdleManager.Hit asks Hit(center,size)
 * instead of using physics. The ending paths differ: Hit and Tsunami fling it along a tweened
 * curve and Hide it when the tween ends, UFO hands its movement to Update until it reaches a
 * target, and Boom, BoomNoItem and the shape changes unspawn it at once. Hit, Tsunami and UFO
 * remove it from HurdleManager straight away, so it cannot be struck again.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using LitJson;
using UnityEngine;

public class Hurdle : Animatable
{
	/// <summary>
	/// Show overrides this for bosshurdle_ and movinghurdle_ names. For other names the value
	/// already held selects the UP, DOWN or WIREUP entry, and GROWUP becomes NORMAL once the hurdle
	/// is revealed.
	/// </summary>
	public TYPE mType;
	/// <summary>
	/// Table row loaded in Awake from SID, so SID must hold its final value before Awake runs. It
	/// supplies the score, the drop counts, the shape names and the ID that picks the landing
	/// sounds.
	/// </summary>
	public SysTable.HURDLE mData;
	public Transform Transform;
	
	public int SID = 1;
	
	public bool IsHit
	{
		get
		{
			return mIsHit;
		}
	}
	
	public Vector3 Center
	{
		get
		{
			// CenterOffset was measured with the object at the origin, so adding the current
			// position keeps the box centre moving with the hurdle.
			return Transform.position + CenterOffset;
		}
	}
	
	private Renderer mRenderer;
	private FX mFX;
	
	public enum TYPE
	{
		NORMAL,
		GROWUP,
		MOVE,
		UP,
		WIREUP,
		DOWN,
	}
	
	public enum STATE
	{
		NONE,
		UFO,
	}
	private STATE mState;
	
	/// <summary>
	/// Cleared when an UP, DOWN or WIREUP entry finishes. Update then returns early, which also
	/// stops the tutorial pointer from following; the UFO state ignores it.
	/// </summary>
	private bool mNeedUpdate = true;
	
	private bool mIsSpawn;
	private bool mIsHit;
	
	private float mStartPosition;
	private float mTartgetPosition;
	/// <summary>
	/// mArrivalTime and mElapsedTime are both seconds scaled by 8.5, so their ratio is plain
	/// progress.
	/// </summary>
	private float mArrivalTime;
	private float mElapsedTime;
	private float mShowElapsedTime;
	
	private CCPoolable mShadow;
	private Transform mShadowTransform;
	private Vector3 mShadowPosition;
	
	private Transform mUFOTarget;
	private Vector3 mUFOStartPosition;
	private float mUFOTime;
	private float mUFOElapsedTime;
	
	private int mUpdateCountSinceSpawned;
	
	/// <summary>
	/// Captured in Awake and restored in Unspawn, because the UFO shrink changes localScale.
	/// </summary>
	private Vector3 mLocalScale;
	
	public override void Init ()
	{
	}
	

	
	//新手引导
	private Vector3 CenterOffset;
	/// <summary>
	/// Half-extents of the hit box: the collider extents narrowed to 45% in x and 70% in y in
	/// Awake.
	/// </summary>
	private Vector3 Size;
	
	private GameObject master_item_mark;
	
	//为了引导手
	private Vector3 NewgosPos;
	/// <summary>
	/// Full collider size, kept only to place the tutorial pointer relative to the obstacle.
	/// </summary>
	private Vector3 colliderSize;
	/// <summary>
	/// Runs through Invoke two seconds after the pointer appears; nulling the field stops Update
	/// from moving it.
	/// </summary>
	private void HideMaster()
	{
		CCSys.Unspawn(master_item_mark);
		master_item_mark = null;
	}
	
	public override void Spawn ()
	{
		// Registering makes the hurdle findable by destroyers and upgraders, and the flag resets
		// below make a pooled instance behave as new.
		HurdleManager.Self.Add(this);
		mIsSpawn = true;
		mIsHit = false;
		mNeedUpdate = true;
		mUpdateCountSinceSpawned = 0;
		mState = STATE.NONE;
		
		//为了让新手的引导手显示在障碍物上
		if(NetModuleLocal.db.IngameCount<=5)
		{
			if(this.name.StartsWith("hurdle_candy01_low"))
			{
				InGameManager.mMarkCount1++;
				if(InGameManager.mMarkCount1==1)
				{
					NewgosPos = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,this.gameObject.transform.position.z);
					
					master_item_mark = CCSys.Spawn("Master_item_mark");
					
					master_item_mark.transform.position = NewgosPos;
					// The pointer is returned to the pool after two seconds; Update keeps moving
					// it above the obstacle until then, and leaves it alone after.
					Invoke("HideMaster",2);
				}
			}
			if(this.name.StartsWith("hurdle_lolli_low"))
			{
				InGameManager.mMarkCount2++;
				if(InGameManager.mMarkCount2==1)
				{
					NewgosPos = new Vector3(this.gameObject.transform.position.x,this.gameObject.transform.position.y,this.gameObject.transform.position.z);
					
					master_item_mark = CCSys.Spawn("Master_item_mark");
					
					master_item_mark.transform.position = NewgosPos;
					Invoke("HideMaster",2);
				}
			}
		}
		Show();
	}
	
	public override void Unspawn ()
	{
		// Removing the hurdle keeps pooled, inactive instances out of hit queries.
		HurdleManager.Self.Remove(this);
		mIsSpawn = false;
		
		Transform.localScale = mLocalScale;
	}
	
	protected override void Awake ()
	{
		base.Awake();
		
		Transform = base.transform;
		mRenderer = renderer;
		mData = SysTable.Get<SysTable.HURDLE>(SID);
		
		mLocalScale = Transform.localScale;
		
		// Moving to the origin first makes the world-space bounds centre read below equal the
		// offset from the pivot. The collider is destroyed afterwards, so collision relies only on
		// the stored box.
		Transform.position = Vector3.zero;
		
		//为了引导
		colliderSize = new Vector3(this.gameObject.collider.bounds.size.x,this.gameObject.collider.bounds.size.y,this.gameObject.collider.bounds.size.z);
			
		CenterOffset = this.collider.bounds.center;
		
		//collider.bounds范围
		Size = this.collider.bounds.extents;
		
		// Example: extents (100,50,0) become (45,35,0), a box narrower and shorter than the art.
		Size.x *= 0.45f;
		Size.y *= 0.7f;
		
		Destroy(collider);
	}
	
	/// <summary>
	/// 碰撞检测
	/// </summary>
	/// <param name="center">要碰撞检测对象的中心坐标，world坐标</param>
	/// <param name="size">要碰撞检测对象size</param>
	/// <returns></returns>
	public bool Hit (Vector3 center,Vector3 size)
	{
		// Builds the box from the current position plus the stored offset, then leaves the overlap
		// test to Helper.Contains with the other object's centre and size.
		Vector3 p = Transform.position + CenterOffset;
		
		Vector3 min = p - Size;
		Vector3 max = p + Size;
		
		return Helper.Contains(min,max,center,size);
	}
	
	void Start ()
	{
	}
	
	public void Show ()
	{
		enabled = true;
		mRenderer.enabled = true;
		
		// The name prefixes override mType. A bosshurdle_ starts hidden behind a frozen marker
		// effect until Update reveals it.
		if(name.StartsWith("bosshurdle_"))
		{
			// The prefix is 11 characters long, so "bosshurdle_3" parses 3 and plays
			// fx/bosshurdlemarker_03; a non-numeric rest makes int.Parse throw.
			int ID = int.Parse(name.Substring(11));
			mFX = FXManager.Instance.Play(string.Format("fx/bosshurdlemarker_{0:00}",ID),Transform.position,false);
			mFX.SetAnimationSpeed(0f);
			mRenderer.enabled = false;
			mType = TYPE.GROWUP;
		}
		else if(name.StartsWith("movinghurdle_"))
		{
			mType = TYPE.MOVE;
			
			PlayAnimation("animation",true,1f);
		}
		else
		{
			PlayAnimation("Stay",true,1f);
		}
		
		if(mType == TYPE.MOVE)
		{
			if(HasAnimation("RUN"))
			{
				PlayAnimation("RUN",true,1f);
			}
		}
		
		if(mType == TYPE.UP || mType == TYPE.DOWN)
		{
			Vector3 pos = Transform.position;
			mTartgetPosition = pos.y;
			// Example: at x = 1000, 800/320 - 1.4 = 1.1, which clamps to 0.7; at x = 700 the value
			// is 0.1625. Update advances at the same 8.5 rate, so the rise or fall lasts that many
			// seconds.
			mArrivalTime = Mathf.Clamp((pos.x - 200f)/320f - 1.4f,0.1f,.7f) * 8.5f;
			mElapsedTime = 0f;
			mStartPosition = mTartgetPosition;
			// UP starts 480 units below its placed height and rises to it; DOWN starts 480 above
			// and falls.
			if(mType == TYPE.UP)
			{
				mStartPosition -= 480f;
			}
			else
			{
				mStartPosition += 480f;
				PlayAnimation("Fall",true,1f);
			}
			
			pos.y = mStartPosition;
			Transform.position = pos;
		}
		else if(mType == TYPE.WIREUP)
		{
			mShowElapsedTime = 0f;
			if(HasAnimation("in"))
			{
				PlayAnimation("in",false,1f);
			}
			else
			{
				PlayAnimation("animation",false,1f);
			}
			// The entry clip starts frozen at speed 0; Update unfreezes it after 0.4 s.
			SetAnimationSpeed(0f);
		}
	}
	
	/// <summary>
	/// Coroutine that hides after a 0.01 s wait instead of in the same frame.
	/// </summary>
	IEnumerator DeleyHide ()
	{
		yield return new WaitForSeconds(0.01f);
		Hide();
	}
	
	public void Hide ()
	{
		// Kills any fling tween from Hit or Tsunami before the object goes back to the base
		// class's pool; a moving hurdle is handed back to LevelViewer management first.
		HOTween.Kill(Transform);
		enabled = false;
		mRenderer.enabled = false;
		
		if(mType == TYPE.MOVE)
		{
			LevelViewer.Self.MakeManaged(gameObject);
		}
		pool.Unspawn(gameObject);
	}
	
	public void SetScore ()
	{
		// Boom, Tsunami and Hit (unless noScore) add the table's PointBroken value through this
		// method.
		InGameManager.Self.Score += mData.PointBroken;
	}
	
	protected override void Update ()
	{
		base.Update();
		
		mUpdateCountSinceSpawned++;
		
		//创建出来之后会曾有一帧临时位置为出生位置，为了避免检测该位置造成误差，该位置需要跳帧，这个跳帧不是时间跳帧，而是检测时间跳帧(因为游戏现在可以变连续慢速运动)
		mIsSpawn = false;
		
		if(mState == STATE.UFO)
		{
			// UFO pull: the first 30% of mUFOTime passes at half speed, then the rest runs at full
			// speed while the scale shrinks from 1 toward 0.2. Example: mUFOTime 0.5 gives t =
			// 0.15, reached after 0.3 s, then 0.35 s more to arrive 30 units above the target. If
			// the target is not above the start, the object is unspawned on its first update.
			float t = mUFOTime * 0.3f;
			if(mUFOElapsedTime < t)
			{
				mUFOElapsedTime += Time.deltaTime * 0.5f;
			}
			else
			{
				mUFOElapsedTime += Time.deltaTime;
				Transform.localScale = Vector3.Lerp(Vector3.one,new Vector3(0.2f,0.2f,0f),(mUFOElapsedTime - t)/(mUFOTime - t));
			}
			Transform.position = Vector3.Lerp(mUFOStartPosition,mUFOTarget.position + new Vector3(0f,30f,0f),mUFOElapsedTime / mUFOTime);
			
			if(mUFOElapsedTime >= mUFOTime)
			{
				CCSys.Unspawn(gameObject);
			}
		}
		else
		{
			if(!mNeedUpdate)
			{
				return;
			}
			
			if(mType == TYPE.GROWUP)
			{
				// The boss hurdle is revealed once it has scrolled to x <= 700: it plays clip 1,
				// then loops clip 2, restarts and releases the frozen marker, and becomes NORMAL,
				// so this runs only once.
				if(Transform.position.x <= 700f)
				{
					mRenderer.enabled = true;
					PlayAnimation("1",false,1f);
					PlayQueuedAnimation("2",true,1f);
					mFX.SetAnimationSpeed(1f);
					mFX = null;
					mType = TYPE.NORMAL;
					CCSound.Play("boss_bokbok");
				}
			}
			else if(mType == TYPE.MOVE)
			{
				// The launch sound is picked on the first update only, by spawn height.
				if(mUpdateCountSinceSpawned == 1)
				{
					if(Transform.position.y > 100f)
					{
						CCSound.Play("hurdle_shee");
					}
					else
					{
						CCSound.Play("hurdle_dada");
					}
				}
				
				// Moves left at 320 units per second until hit, and hides itself once past x =
				// -100.
				if(!mIsHit)
				{
					Vector3 pos = Transform.position;
					pos.x -= Time.deltaTime*320f;
					Transform.position = pos;
					if(pos.x < -100f)
					{
						Hide();
					}
				}
			}
			else if(mType == TYPE.UP || mType == TYPE.DOWN)
			{
				mElapsedTime += Time.deltaTime * 8.5f;
				
				float per = mElapsedTime / mArrivalTime;

				// Lerp clamps per to 1, so overshooting on the last frame lands exactly on the
				// target.
				float y = Mathf.Lerp(mStartPosition,mTartgetPosition,per);
				Vector3 pos = Transform.position;
				
				pos.y = y;
				Transform.position = pos;
				
				if(per >= 1f)
				{
					// DOWN landing: the impact effect goes slightly lower in z, a Clash clip is
					// followed by a looping Stay, and the sound is chosen by table ID; unlisted
					// IDs play none.
					if(mType == TYPE.DOWN)
					{
						pos.z -= 0.1f;
						FXManager.Instance.Play("fx/hurdle_icem_fx",pos,false);
						PlayAnimation("Clash",false,2f);
						PlayQueuedAnimation("Stay",true,1f);
						switch(mData.ID)
						{
						case 29:
							CCSound.Play("hurdle_down01");
							break;
						case 30:
							CCSound.Play("hurdle_down02");
							break;
						case 12:
							CCSound.Play("hurdle_down03");
							break;
						case 11:
							CCSound.Play("hurdle_down04");
							break;
						case 19:
							CCSound.Play("hurdle_down05");
							break;
						case 20:
							CCSound.Play("hurdle_down06");
							break;
						}
					}
					mNeedUpdate = false;
				}
			}
			else if(mType == TYPE.WIREUP)
			{
				mShowElapsedTime += Time.deltaTime;
				// After 0.4 s the stay animation is queued and the sound played once; then the
				// movement branch stops running for this spawn.
				if(mShowElapsedTime > 0.4f)
				{
					SetAnimationSpeed(1f);
					// Clip names differ between assets, so both capitalisations are tried.
					if(HasAnimation("Stay"))
					{
						PlayQueuedAnimation("Stay",true,1f);
					}
					else if(HasAnimation("stay"))
					{
						PlayQueuedAnimation("stay",true,1f);
					}
					
					switch(mData.ID)
					{
					case 5:
						CCSound.Play("hurdle_up01");
						break;
					case 21:
						CCSound.Play("hurdle_up02");
						break;
					case 22:
						CCSound.Play("hurdle_up03");
						break;
					case 27:
						CCSound.Play("hurdle_up04");
						break;
					case 28:
						CCSound.Play("hurdle_up05");
						break;
					}
					mNeedUpdate = false;
				}
			}
		}
		
		//新手引导
		//为了让新手的引导手显示在障碍物上
		if(NetModuleLocal.db.IngameCount <= 5)
		{
			// While a pointer exists it is kept offset from the moving obstacle. Example: a 60 x
			// 40 collider puts it 40 to the right and 140 above the position.
			if(this.name.StartsWith("hurdle_candy01_low")&&InGameManager.mMarkCount1==1&&master_item_mark!=null)
			{
				NewgosPos = new Vector3(this.gameObject.transform.position.x+colliderSize.x*2/3,this.gameObject.transform.position.y + colliderSize.y*3.5f,this.gameObject.transform.position.z);
				
				master_item_mark.transform.position = NewgosPos;
			}
			
			if(this.name.StartsWith("hurdle_lolli_low")&&InGameManager.mMarkCount2==1&&master_item_mark!=null)
			{
				NewgosPos = new Vector3(this.gameObject.transform.position.x+colliderSize.x*2/3,this.gameObject.transform.position.y + colliderSize.y*3.5f,this.gameObject.transform.position.z);
				
				master_item_mark.transform.position = NewgosPos;
			}
		}
	}
	
	/// <summary>
	/// Probes the ground layer from 20 units above the hurdle and scales the shadow by 40 over the
	/// height above ground, capped at 1. Example: 80 above gives 0.5; 20 above, or at or below the
	/// ground, gives 1.
	/// </summary>
	private void UpdateShadow ()
	{
		float y = Transform.position.y;
		
		mShadowPosition.x = Transform.position.x + CenterOffset.x;
		mShadowPosition.y = y + 20f;
		int ground = Character.Self.GroundLayer;
		
		float yShadow = Helper.CheckCollider(mShadowPosition,10f,1 << ground);
		mShadowPosition.y = yShadow;
		
		float distance = y - yShadow;
		if(distance > 0f)
		{
			distance = (1f / distance) * 40f;
			if(distance > 1f)
			{
				distance = 1f;
			}
		}
		else
		{
			distance = 1f;
		}
		mShadowTransform.localScale = Helper.VEC3_ONE * distance;
		
		mShadowTransform.position = mShadowPosition;
	}
	
	public void Hit (bool noScore = false)
	{
		CCSound.Play("hurdle_pang");
		mIsHit = true;
		// Leaving the manager stops later queries from striking the hurdle again, and mIsHit also
		// halts a moving hurdle's own motion.
		HurdleManager.Self.Remove(this);
		Vector3 starCenter = Transform.position + CenterOffset;
		// The star effect sits 10 units below the character's z.
		starCenter.z = Character.Self.Transform.position.z - 10f;
		FXManager.Instance.Play("fx/hurdle-boom-star",starCenter,false);
		if(!noScore)SetScore();
		
		LevelViewer.Self.MakeUnmanaged(gameObject);
        
        Vector3 moveScreenVec = Transform.position;
		Vector3[] path = new Vector3[]{
			moveScreenVec,
			new Vector3(moveScreenVec.x-150,moveScreenVec.y+300,moveScreenVec.z),
			new Vector3(moveScreenVec.x-500, moveScreenVec.y+500, moveScreenVec.z)
		};
		// Flings the hurdle up and left along a curved three-point path for 1 s, spinning 720
		// degrees, then MovingEnd hides it.
		HOTween.To(Transform,1f,new TweenParms().Prop("position",new PlugVector3Path(path,PathType.Curved)).Prop("rotation",new Vector3(0f,0f,720f),true).Ease(EaseType.EaseOutSine).OnComplete(gameObject,"MovingEnd"));
		CCSound.Play("hurdle_shok");
	}
	
	/// <summary>
	/// The same fling as Hit but to the right; it always scores and plays no pang sound or star
	/// effect.
	/// </summary>
	public void Tsunami()
	{
		mIsHit = true;
		HurdleManager.Self.Remove(this);
		SetScore();
		LevelViewer.Self.MakeUnmanaged(gameObject);
		Vector3 moveScreenVec = Transform.position;
		Vector3[] path = new Vector3[]{
			moveScreenVec,
			new Vector3(moveScreenVec.x+150,moveScreenVec.y+300,moveScreenVec.z),
			new Vector3(moveScreenVec.x+500, moveScreenVec.y+500, moveScreenVec.z)
		};
		HOTween.To(Transform,1f,new TweenParms().Prop("position",new PlugVector3Path(path,PathType.Curved)).Prop("rotation",new Vector3(0f,0f,720f),true).Ease(EaseType.EaseOutSine).OnComplete(gameObject,"MovingEnd"));
		CCSound.Play("hurdle_shok");
	}
	
	/// <summary>
	/// Unspawns with a burst sized by resource.imageSizeX and awards no score; HurdleUpgrader calls
	/// it after spawning the drops itself.
	/// </summary>
	public void BoomNoItem()
	{
		CCSound.Play("hurdle_pang");
		CCSys.Unspawn(gameObject);
		Vector3 pos = Center;
		pos.z = -10f;
		if(resource.imageSizeX == 2)
		{
			CCSys.Spawn("fx/fx_hurdle_boom_2_2",pos);
		}else
		{
			CCSys.Spawn("fx/fx_hurdle_boom_3_4",pos);
		}
	}
	
	/// <summary>
	/// Like BoomNoItem, but the burst comes through ChangeToCoinShapeFX at z -30, and it scores.
	/// </summary>
	public void Boom ()
	{
		CCSound.Play("hurdle_pang");
		ChangeToCoinShapeFX(resource.imageSizeX,Center);
		CCSys.Unspawn(gameObject);
		SetScore();
	}
	
	private void MovingEnd ()
	{
		Hide();
	}
	
	public void UFO (Transform targetTransform)
	{
		HurdleManager.Self.Remove(this);
		mUFOTarget = targetTransform;
		mUFOStartPosition = Transform.position;
		mState = STATE.UFO;
		// Half a second for every 224 units the target sits above the hurdle; e.g. 448 above gives
		// 1 s. Only the target's height at this call sets the duration, while the position lerp
		// follows the target live.
		mUFOTime = (mUFOTarget.position.y-mUFOStartPosition.y)/224f*0.5f;
		mUFOElapsedTime = 0f;
		
		LevelViewer.Self.MakeUnmanaged(gameObject);
	}
	
	private void ChangeToCoinShapeFX (float sizeX,Vector3 position)
	{
		position.z =  -30f;
			if(sizeX==2)
			{
				CCSys.Spawn("fx/fx_hurdle_boom_2_2",position);
			}else{
				CCSys.Spawn("fx/fx_hurdle_boom_3_4",position);
			}
	}
	
	/// <summary>
	/// If the table names no known shape, nothing happens and the hurdle stays registered, so an
	/// upgrader touching it retries every frame.
	/// </summary>
	public void ChangeToCoinShape ()
	{
		string shapeName = mData.HurdleChangeCoin;
		CCShape shape = CCShapeSet.Get(shapeName);
		if(shape != null)
		{
			Vector3 pos = transform.position;
			ShapeSpawner.SpawnShape(shape,pos.x,pos.y,resource.imageSizeX,ShapeSpawner.Pattern.BottomToTop);
			ChangeToCoinShapeFX(resource.imageSizeX,pos);
			CCSys.Unspawn(gameObject);
		}
	}
	
	/// <summary>
	/// Same as ChangeToCoinShape but with the table's candy shape.
	/// </summary>
	public void ChangeToCandyShape ()
	{
		string shapeName = mData.HurdleChangeCandy;
		CCShape shape = CCShapeSet.Get(shapeName);
		if(shape != null)
		{
			Vector3 pos = transform.position;
			ShapeSpawner.SpawnShape(shape,pos.x,pos.y,resource.imageSizeX,ShapeSpawner.Pattern.BottomToTop);
			ChangeToCoinShapeFX(resource.imageSizeX,pos);
			CCSys.Unspawn(gameObject);
		}
	}
}
