/*
 * A head-icon slot whose GameObject name is its index. It shows sprite player_head_<index> and
 * turns its Selected child on each frame while SRUserHeadWindow has that index selected. SelMe
 * tells the window which index was picked.
 */
using UnityEngine;

public class SRPlayerHeadSlot : MonoBehaviour 
{
	public int m_index;
	public UISprite mIcon;
	public GameObject mIconBg;
	
	void Awake()
	{
		// The object's name must be an integer, or int.Parse throws.
		m_index = int.Parse(name);
		mIcon = transform.FindChild("Icon").GetComponent<UISprite>();
		mIconBg = transform.FindChild("Selected").gameObject;
	}

	// Use this for initialization
	void Start () {
		mIcon.spriteName = "player_head_" + m_index;
	}
	
	// Update is called once per frame
	void Update () {
		if ( SRUserHeadWindow.Self.m_SelHeadId == m_index )
		{
			mIconBg.SetActive( true );
		}
		else
		{
			mIconBg.SetActive( false );
		}
	}
	
	void SelMe()
	{
		SRUserHeadWindow.Self.SelHead( m_index );
	}
}
