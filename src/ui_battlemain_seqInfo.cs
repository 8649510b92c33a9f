/*
 * Plain data holder pairing an id with an icon id and a flag for which side it belongs to.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using TDStruct;
using Battle;
using NetProtocal;

public class ui_battlemain_seqInfo : System.Object
{
	public int id;
	public string iconId;
	public bool isSelfSide;
}
