/*
 * A head-icon slot for CreateUserWindow. Its index and objects are set in the inspector, and it
 * shows sprite player_head_<index>. Each frame both highlight objects follow whether the window's
 * selected head equals this index. SelMe reports the index.
 */
using UnityEngine;

public class SRPlayerHeadSlot2 : MonoBehaviour 
{
	public int m_index;
	public UISprite mIcon;
	public GameObject mIconBg;
    public GameObject mIconBg2;

	// Use this for initialization
	void Start () {
		mIcon.spriteName = "player_head_" + m_index;
	}
	
	// Update is called once per frame
	void Update () {
		if ( CreateUserWindow.Self.m_SelHeadId == m_index )
		{
			mIconBg.SetActive( true );
            mIconBg2.SetActive(true);
		}
		else
		{
			mIconBg.SetActive( false );
            mIconBg2.SetActive(false);
		}
	}
	
	void SelMe()
	{
		CreateUserWindow.Self.SelHead( m_index );
	}
}
