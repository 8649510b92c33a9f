/*
 * Forces this object's world rotation to (0, 90, 0) every frame, overriding any other rotation.
 */
using UnityEngine;

public class AutoFaceFront : MonoBehaviour{
	
	void Update (){
        this.transform.eulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
	}
}
