/*
 * One row of the skill table (DataManager.skillDataList): the icon shown for a weapon's skill.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillData
{
    public ESkill skillType;
    public Sprite skillIcon;
}
