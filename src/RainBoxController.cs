/*
 * Holds rain settings in the inspector (color, show distances and a count), plus four static lists
 * shared by all instances.
 */
using UnityEngine;
using System.Collections;

public class RainBoxController : MonoBehaviour {
	
	/// <summary>
	/// These ArrayLists store untyped objects, so readers must cast what they take out.
	/// </summary>
	public static System.Collections.ArrayList RainBoxes = new System.Collections.ArrayList();
	public static System.Collections.ArrayList SplashBoxes= new System.Collections.ArrayList();
	public static System.Collections.ArrayList RainBoxesMateria = new System.Collections.ArrayList();
	public static System.Collections.ArrayList SplashBoxesMateria= new System.Collections.ArrayList();
	private Transform trans;
	public Color RainColor;
	//有效距离
	public float RainShowDistance = 10f;
	/// <summary>
	/// Splash visibility uses the same 10-unit default as rain.
	/// </summary>
	public float SplashShowDistance = 10f;
	public int Sum=5;
}
