/*
 * Shows or hides its object once, at Start, depending on whether system _id is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemActiveBind : MonoBehaviour
{
    public int _id;


    void Start()
    {
        gameObject.SetActive(Proxy<SystemActiveProxy>.Instance.IsSystemActive((SystemType)_id));
    }
}
