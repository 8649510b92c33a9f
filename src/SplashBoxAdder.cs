/*
 * Registers this transform and its MeshRenderer's material in RainBoxController's static lists,
 * checking each frame until it finds itself already present.
 */
using UnityEngine;

public class SplashBoxAdder : MonoBehaviour {
	private Transform trans;

	private bool hasAdd;

	private bool hasAddMaterial;
	// Use this for initialization
	void Start () {
		trans = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (!hasAdd)
		{
			// The flag is set only on a frame that finds the entry already listed, so it is added
			// once and confirmed on the next frame.
			if (!RainBoxController.SplashBoxes.Contains(trans))
				RainBoxController.SplashBoxes.Add(trans);
			else
				hasAdd = true;
		}

		if (!hasAddMaterial)
		{
			// Renderer.material gives this renderer its own material instance, so that instance is
			// what gets listed.
			if (!RainBoxController.SplashBoxesMateria.Contains(trans.GetComponent<MeshRenderer>().material))
				RainBoxController.SplashBoxesMateria.Add(trans.GetComponent<MeshRenderer>().material);
			else
				hasAddMaterial = true;
		}

	}
}
