/*
 * Holds one character's table row, its skill row and its skill level, all set together by
 * SetCharacter.
 */
using UnityEngine;

public class CharacterData
{
    //角色数据
    private SysTable.CHARACTER mData;
    public SysTable.CHARACTER Data
    {
        get
        {
            return mData;
        }
        set
        {
            mData = value;
        }
    }

    //技能数据
    private SysTable.CHARACTERSKILL mSkill;
    public SysTable.CHARACTERSKILL Skill
    {
        get
        {
            return mSkill;
        }
        set
        {
            mSkill = value;
        }
    }

    //技能等级
    private int mSkillLevel = 1;
    public int SkillLevel
    {
        get
        {
            return mSkillLevel;
        }
        set
        {
            mSkillLevel = value;
        }
    }

    /// <summary>
    /// 通过角色id添加角色的相关数据信息
    /// </summary>
    public void SetCharacter(int sid)
    {
        // An id of 0 empties the holder: both rows become null and the level returns to its
        // default of 1.
        if(sid == 0)
        {
            mData = null;
            mSkill = null;
            mSkillLevel = 1;
        }
        else
        {
            mData = SysTable.Get<SysTable.CHARACTER>(sid);
            // The skill is found through the character row's CharacterSkill field, so the
            // character row must be loaded first.
            mSkill = SysTable.Get<SysTable.CHARACTERSKILL>(mData.CharacterSkill);
            mSkillLevel = Account.Instance.GetCharacterLv(sid);
        }
    }
}
