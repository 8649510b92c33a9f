/*
 * On Start, copies the z scale of the hierarchy's topmost transform into this object's x scale and
 * keeps its y and z, so a root z of -1 mirrors this object along x.
 */
using UnityEngine;

public class AutoFlip : MonoBehaviour {
	public AutoFlip (){
	}

	void Start (){

		float rivalScaleZ = GetRoot(transform).localScale.z;
		Vector3 localScale = transform.localScale;
        transform.localScale = new Vector3(rivalScaleZ, localScale.y, localScale.z);
	}

	/// <summary>
	/// Walks up the parents recursively and returns the first transform that has no parent.
	/// </summary>
	private static Transform GetRoot(Transform tf) {
		if (tf.parent!=null) {
			return GetRoot(tf.parent);
		}
		return tf;
	}
}
