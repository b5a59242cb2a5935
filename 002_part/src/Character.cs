using UnityEngine;

/// <summary>
/// The runner. It stays at its x while the level moves past; a press that falls through the UI to
/// it (OnPress) jumps, once more in the air. Its hearts (Status.Shield) take the hurdles it runs
/// into; its candy power (Status.CandyTime, the boost's first) burns as it runs and candies fill
/// it. The last heart lost, the power gone or a fall out of the level ends the run.
/// </summary>
public class Character : MonoBehaviour
{
	public static Character Self = null;

	const float RunSpeed = 400f;
	const float JumpSpeed = 900f;
	const float Gravity = 3000f;
	const float Burn = 6f;
	const float CandyPoint = 10f;
	const float CandyPower = 3f;
	const int StartShield = 3;
	static readonly Vector3 BoxCenter = new Vector3(0f, 40f, 0f);
	static readonly Vector3 HitSize = new Vector3(16f, 36f, 0f);
	static readonly Vector3 TakeSize = new Vector3(30f, 45f, 0f);

	public enum CONTROL
	{
		NONE,
		JUMP,
		DEAD,
	}

	public class STATUS
	{
		public int Shield;
		public float CandyTime;
		public float BoostCandyTime;
	}

	public STATUS Status = new STATUS();
	public CONTROL Control;
	public CharacterData Data;
	public Transform Transform;
	public CapsuleCollider Collider;
	// Unity's Water layer, and the first user layer for the ground.
	public int GroundLayer = 8;
	public int WaterLayer = 4;
	public int HitLayer;
	public float GroundPosition;
	public bool UseWalktag;
	public bool mIsLastRun;
	public float FirstScore;
	public float FirstCoin;
	public float FirstTime;
	public FeverControler mFeverControler;
	public JetBubbleControler mJetBubbleControler;
	public DeadControler mDeadControler = new DeadControler();
	public SwimControler mSwimControler;

	RunControler mRunControler;
	ResurrectionControler mResurrection = new ResurrectionControler();
	Candymon mCandymon;
	GameObject mModel;
	float mMaxCandyTime;
	float mJumpSpeed;
	int mJumpCount;
	float mHitTime;
	float mProtectTime;
	float mItemTime = 1f;
	float mFeverCoin;

	void Awake()
	{
		Self = this;
		Transform = transform;
		Transform.position = new Vector3(160f, 96f, 0f);
		Collider = GetComponent<CapsuleCollider>();
		mRunControler = new RunControler(this);
		mSwimControler = new SwimControler(this, mRunControler);

		GameObject go = new GameObject("HurdleUpgrader");
		go.transform.parent = Transform;
		HurdleUpgrader upgrader = go.AddComponent<HurdleUpgrader>();
		upgrader.Active(false);
		mFeverControler = new FeverControler(this, upgrader);

		// The destroyer measures its box where it wakes and moves with the runner from there.
		go = new GameObject("HurdleDestroyer");
		go.transform.parent = Transform;
		go.transform.localPosition = Vector3.zero;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = Transform.position + BoxCenter;
		box.size = new Vector3(120f, 120f, 1f);
		mJetBubbleControler = new JetBubbleControler(go.AddComponent<HurdleDestroyer>());
		go.SetActive(false);
	}

	float Skill(int id)
	{
		return Data.Skill.ID == id ? Data.Skill.GetValue(Data.SkillLevel) : 0f;
	}

	/// <summary>
	/// The character's model and skills, and its candy power full: 240, more with the candy power
	/// ability and skill 10, kept below the 320 the power bars show.
	/// </summary>
	public void SetData(CharacterData data)
	{
		Data = data;
		if (mModel != null)
			Destroy(mModel);
		mModel = Helper.CreateCharacterModelFromInGame(data.Data.ModelName);
		mModel.transform.parent = Transform;
		mModel.transform.localPosition = Vector3.zero;
		mModel.renderer.material = new Material(mModel.renderer.sharedMaterial);
		SysTable.AVILITY ability = SysTable.TryGet<SysTable.AVILITY>(Account.Instance.CandyPowerUpLv);
		mMaxCandyTime = Mathf.Min(319f, 240f + (ability != null ? ability.CandyPowerUp : 0f) + Skill(10));
		Status.CandyTime = mMaxCandyTime;
	}

	public void SetCandymon(Candymon candymon)
	{
		mCandymon = candymon;
	}

	void Start()
	{
		Status.Shield = StartShield;
		InGameManager.Self.SetMaxLife(StartShield);
		TakeBoosters();
		if (Skill(5) > 0f)
			mJetBubbleControler.Begin(Skill(5));
		InGameManager.Self.SetCharacterStatus();
	}

	/// <summary>
	/// The boosters held go into the run: the EXP, shield and candy power ones the server took with
	/// the run (EnterGame), the soda jet and item time ones taken here; the random booster's effect
	/// comes on top.
	/// </summary>
	void TakeBoosters()
	{
		Account account = Account.Instance;
		if (account.UseExpUpBoostItem)
			account.AddBoosterItem(SysTable.BOOSTER.TYPE.EXPx2, -1);
		foreach (SysTable.BOOSTER.TYPE type in new[] { SysTable.BOOSTER.TYPE.SHIELD, SysTable.BOOSTER.TYPE.CANDYPOWERPLUS, SysTable.BOOSTER.TYPE.ZETCOASTER, SysTable.BOOSTER.TYPE.ITEMTIMEUP })
		{
			if (account.GetBoosterItemCount(type) <= 0)
				continue;
			account.AddBoosterItem(type, -1);
			if (type == SysTable.BOOSTER.TYPE.ZETCOASTER || type == SysTable.BOOSTER.TYPE.ITEMTIMEUP)
				NetConn.Request(new UseBoosterItemReq{Sid = (int)type}, null, null, false);
			UseBooster(type);
		}
		SysTable.RANDOMBOOSTER random = SysTable.TryGet<SysTable.RANDOMBOOSTER>(account.RandomBoosterSid);
		if (random != null && random.SourceFile == 2)
			UseBooster((SysTable.BOOSTER.TYPE)random.SourceID);
	}

	void UseBooster(SysTable.BOOSTER.TYPE type)
	{
		switch (type)
		{
		case SysTable.BOOSTER.TYPE.EXPx2:
			Account.Instance.UseExpUpBoostItem = true;
			break;
		case SysTable.BOOSTER.TYPE.ZETCOASTER:
			mJetBubbleControler.Begin(3f);
			InGameManager.Self.mPlayResult.useRushItem += 1;
			break;
		case SysTable.BOOSTER.TYPE.WALKTAG:
			Account.Instance.UseWalkTagItem = true;
			break;
		case SysTable.BOOSTER.TYPE.ITEMTIMEUP:
			mItemTime += 0.3f;
			break;
		case SysTable.BOOSTER.TYPE.SHIELD:
			Status.Shield += 1;
			InGameManager.Self.AddLife();
			break;
		case SysTable.BOOSTER.TYPE.CANDYPOWERPLUS:
			Status.BoostCandyTime = 24f;
			break;
		}
	}

	void OnPress(bool pressed)
	{
		if (!pressed || Control == CONTROL.DEAD || mResurrection.IsIng || Time.timeScale == 0f || mJumpCount >= 2)
			return;
		mJumpCount++;
		Control = CONTROL.JUMP;
		mJumpSpeed = JumpSpeed * (1f + Skill(14));
		mRunControler.mState = RunControler.STATE.RUN;
		InGameManager.Self.mPlayResult.jumpTimes += 1;
		if (mJumpCount == 2)
		{
			InGameManager.Self.Score += (int)Skill(18);
			FXManager.Instance.Play("fx/doublejump_fx", Transform.position, false);
		}
		else
		{
			FXManager.Instance.Play("fx/jump_fx", Transform.position, false);
		}
		Helper.SetAnimation(mModel, mJumpCount == 2 ? "DOUBLEJUMP" : "JUMP", false);
		CCSound.Play("character_jump");
	}

	void Update()
	{
		if (Time.deltaTime == 0f)
			return;
		if (Control == CONTROL.DEAD)
		{
			mDeadControler.Process();
			return;
		}
		if (mResurrection.IsIng)
		{
			mResurrection.Process();
			return;
		}
		GroundPosition = Helper.CheckCollider(Transform.position + new Vector3(0f, 60f, 0f), 10f, (1 << GroundLayer) | (1 << WaterLayer), out HitLayer);
		if (mJumpSpeed > 0f)
		{
			Vector3 p = Transform.position;
			p.y += mJumpSpeed * Time.deltaTime;
			mJumpSpeed -= Gravity * Time.deltaTime;
			Transform.position = p;
		}
		else if (mSwimControler.IsIng)
		{
			mSwimControler.Process();
		}
		else
		{
			mRunControler.Process();
		}
		mFeverControler.Process();
		mJetBubbleControler.Process();
		LevelViewer.Self.Speed = mJetBubbleControler.IsIng ? RunSpeed * 2f : RunSpeed;
		mHitTime -= Time.deltaTime;
		mProtectTime -= Time.deltaTime;

		float burn = Burn * Time.deltaTime;
		if (Status.BoostCandyTime > 0f)
			Status.BoostCandyTime = Mathf.Max(0f, Status.BoostCandyTime - burn);
		else
			Status.CandyTime -= burn;

		Vector3 center = Transform.position + BoxCenter;
		Hurdle hurdle = HurdleManager.Self.Hit(center, HitSize);
		if (hurdle != null)
			Meet(hurdle);
		Vector3 size = TakeSize * (1f + Skill(12));
		foreach (GameObject go in LevelViewer.Self.Managed.ToArray())
		{
			Vector3 d = go.transform.position - center;
			if (go.activeSelf && Mathf.Abs(d.x) < size.x && Mathf.Abs(d.y) < size.y && Take(go))
				CCSys.Unspawn(go);
		}

		InGameManager.Self.SetCandyPowerUI(Mathf.Max(Status.CandyTime, 0f), Status.BoostCandyTime);
		InGameManager.Self.SetLowHealth(Status.CandyTime < 50f);
		if (Status.CandyTime <= 0f || Transform.position.y < -100f)
			Die();
	}

	/// <summary>
	/// A hurdle the runner runs into breaks while it cannot be hurt (fever, jet, shield bubble);
	/// otherwise it takes a heart, and the runner blinks through hurdles for a second (more with
	/// skill 17).
	/// </summary>
	void Meet(Hurdle hurdle)
	{
		if (mFeverControler.IsIng || mJetBubbleControler.IsIng || mProtectTime > 0f)
		{
			hurdle.Hit();
			PointText.Self.Show(hurdle.mData.PointBroken, hurdle.Center);
			if (hurdle.name.StartsWith("bosshurdle_"))
				InGameManager.Self.mPlayResult.killBoss += 1;
			return;
		}
		if (mHitTime > 0f)
			return;
		Status.Shield -= 1;
		InGameManager.Self.Damage();
		InGameManager.Self.SetLifeUI(Status.Shield);
		FXManager.Instance.Play("fx/fx_hit_character", Transform.position + BoxCenter, false);
		CCSound.Play("character_hit");
		if (Status.Shield <= 0)
			Die();
		else
			mHitTime = 1f + Skill(17);
	}

	/// <summary>
	/// What taking an item gives, by its prefab: a coin; a candy (points, a little candy power and
	/// fever, twice the points in fever); a power candy; the rocket (jet bubble) or the shield
	/// bubble for the item time. Anything else in the level is no item.
	/// </summary>
	bool Take(GameObject go)
	{
		string name = go.name;
		PlayResult result = InGameManager.Self.mPlayResult;
		if (name.StartsWith("coin_item") || name.StartsWith("esitem_coin"))
		{
			int coin = 1;
			if (mFeverControler.IsIng)
			{
				mFeverCoin += Skill(13);
				coin += (int)mFeverCoin;
				mFeverCoin -= (int)mFeverCoin;
			}
			InGameManager.Self.Coin += coin;
			CCSound.Play("item_coin");
		}
		else if (name.StartsWith("point_item") || name.StartsWith("esitem_point") || name.StartsWith("skill_item") || name.StartsWith("fever_item"))
		{
			int point = Mathf.CeilToInt(CandyPoint * (1f + Skill(16)) * (mFeverControler.IsIng ? 2f : 1f));
			InGameManager.Self.Score += point;
			PointText.Self.Show(point, go.transform.position);
			Status.CandyTime = Mathf.Min(mMaxCandyTime, Status.CandyTime + CandyPower);
			result.getNorCandy += 1;
			if (!mFeverControler.IsIng)
				InGameManager.Self.FeverCount += name.StartsWith("fever_item") ? 20 : 1;
			CCSound.Play("item_candy");
		}
		else if (name.StartsWith("power_item"))
		{
			Status.CandyTime = Mathf.Min(mMaxCandyTime, Status.CandyTime + 80f);
			result.getCandyTime += 1;
		}
		else if (name.StartsWith("esitem_ac_rocket"))
		{
			mJetBubbleControler.Begin(4f * mItemTime + Skill(11));
			result.getWing += 1;
		}
		else if (name.StartsWith("esitem_ac_superprotect"))
		{
			mProtectTime = 5f * mItemTime + Skill(3);
			result.getProtect += 1;
		}
		else
		{
			return false;
		}
		return true;
	}

	void Die()
	{
		Control = CONTROL.DEAD;
		LevelViewer.Self.Speed = 0f;
		mCandymon.enabled = false;
		Helper.SetAnimation(mModel, "DIE", false);
		CCSound.Play("character_die");
		mDeadControler.Begin();
	}

	/// <summary>
	/// The walk-tag partner runs on from where the first fell. The score, coins and time so far stay
	/// with the first.
	/// </summary>
	public void SetWalktag(CharacterData data)
	{
		UseWalktag = true;
		FirstScore = InGameManager.Self.Score;
		FirstCoin = InGameManager.Self.Coin;
		FirstTime = InGameManager.Self.PlayTime;
		SetData(data);
		Resurrection();
	}

	/// <summary>
	/// The runner back from its end (a revive, or the walk-tag partner): fresh hearts and full candy
	/// power, fading in before it runs.
	/// </summary>
	public void Resurrection()
	{
		Status.Shield = StartShield;
		Status.CandyTime = mMaxCandyTime;
		InGameManager.Self.SetCharacterStatus();
		mDeadControler.End();
		mCandymon.enabled = true;
		Control = CONTROL.NONE;
		Transform.position = new Vector3(Transform.position.x, 300f, 0f);
		mResurrection.Begin(mMaxCandyTime, Revived, true);
	}

	void Revived(float candyTime)
	{
		Status.CandyTime = candyTime;
		mRunControler.SetRun();
	}

	public void Run()
	{
		Control = CONTROL.NONE;
		mJumpCount = 0;
		Helper.SetAnimation(mModel, "RUN", true);
	}

	public void Fall()
	{
		Helper.SetAnimation(mModel, "FALL", true);
	}

	public void SetRunColliderBounds()
	{
		Collider.direction = 1;
	}

	public void SetAlpha(float alpha)
	{
		Color color = mModel.renderer.material.color;
		color.a = alpha;
		mModel.renderer.material.color = color;
	}

	/// <summary>
	/// Five seconds of fever, more with the fever time ability and skill 8.
	/// </summary>
	public void BeginFever()
	{
		SysTable.AVILITY ability = SysTable.TryGet<SysTable.AVILITY>(Account.Instance.FeverTimeUpLv);
		mFeverControler.Begin(5f + (ability != null ? ability.FeverTimeUp : 0f) + Skill(8));
	}

	/// <summary>
	/// The fever bought in the run (CandyRevelWindow): the bar full and the fever on.
	/// </summary>
	public void rmbBeginFever()
	{
		CandyRevelWindow.inFever = true;
		InGameManager.Self.SetFeverPercentage(100);
		BeginFever();
	}

	/// <summary>
	/// After fever, skill 19 dashes on.
	/// </summary>
	public void EndFever()
	{
		if (Skill(19) > 0f)
			mJetBubbleControler.Begin(Skill(19));
	}
}
