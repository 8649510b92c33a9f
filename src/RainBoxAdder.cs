/*
 * Caches the object's own Transform in Start and holds two false-initialized flags.
 */
using UnityEngine;

public class RainBoxAdder : MonoBehaviour {	
	private Transform trans;
	private bool hasAdd=false;
	private bool hasAddMaterial=false;

	void Start () {
		trans = this.transform;
	}
}
