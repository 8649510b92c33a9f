/*
 * Destroys its GameObject in Update once m_IsAutoDestroy is set and m_AliveTimeLength seconds of
 * fixed time have passed since Start; a length of 0 destroys it on the first such frame.
 */
using UnityEngine;
public class AutoDestroyByTime : MonoBehaviour
{
    public float m_AliveTimeLength = 0.0f;
    public bool m_IsAutoDestroy = false;
    private float m_fStartTime = 0.0f;
    void Start()
    {
        m_fStartTime = Time.fixedTime;
    }
    void Update()
    {
        if (m_IsAutoDestroy == true &&
            Time.fixedTime - m_fStartTime >= m_AliveTimeLength)
        {
            Object.Destroy(this.gameObject);
        }
    }
}
