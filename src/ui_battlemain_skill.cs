/*
 * Plain data record of one skill's cast state: its id, whether it can be cast and why not, its
 * type, a cooldown value and a frozen flag.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using TDStruct;
using Battle;
using NetProtocal;

public class ui_battlemain_skill : System.Object
{
	public int id;
	public bool canCast;
	public SkillUnreleasableReason reason;
	public SkillType skillType;
	public int cd;
	public bool isFrozen;
}
