using UnityEngine;

public class Character : MonoBehaviour
{
	public static Character Self = null;

	public enum CONTROL
	{
		NONE,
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
	public int GroundLayer;
	public int WaterLayer;
	public int HitLayer;
	public float GroundPosition;
	public bool UseWalktag;
	public bool mIsLastRun;
	public float FirstCoin;
	public float FirstTime;
	public FeverControler mFeverControler;
	public JetBubbleControler mJetBubbleControler;
	public DeadControler mDeadControler;
	public SwimControler mSwimControler;

	void Awake()
	{
		Self = this;
	}

	public void SetData(CharacterData data)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void SetCandymon(Candymon candymon)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void SetWalktag(CharacterData data)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void Run()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void Fall()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void SetRunColliderBounds()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void SetAlpha(float alpha)
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void BeginFever()
	{
		throw new System.NotImplementedException("skeleton");
	}

	public void rmbBeginFever()
	{
		throw new System.NotImplementedException("skeleton");
	}
}
