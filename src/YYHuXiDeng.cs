/*
 * While m_start is set and m_img is assigned, pulses m_img's alpha between m_mintransparency and
 * m_maxtransparency. The alpha moves by 1/m_changestep each frame; a step count of 50 gives 0.02
 * per frame, so going from 0.2 to 1 takes 40 frames.
 */
using UnityEngine;

/// <summary>
/// UI 呼吸灯
/// </summary>
public class YYHuXiDeng : MonoBehaviour
{
	public int m_changestep;
	public float m_mintransparency;
	public float m_maxtransparency;
	public bool m_start;
	public UnityEngine.UI.Graphic m_img;
	void Start () {
		if (m_changestep == 0) {
			m_changestep = 1;
		}
		// A bad range is only logged and is not corrected.
		if (m_mintransparency >= m_maxtransparency || m_mintransparency >= 1 || m_maxtransparency <= 0) {
			Debug.LogError("m_mintransparency m_maxtransparency 应该在0-1 之间 m_mintransparency 应该小于 m_maxtransparency");
		}
		m_changef = 1f / m_changestep;
	}

	float m_changef;
	bool m_issub;
	// Update is called once per frame
	void Update () {
		if (m_start && null != m_img) {
			Color c = m_img.color;
			// The direction flips only after the alpha passes a bound, so it can overshoot that
			// bound by up to one step.
			if(c.a >= m_maxtransparency){
				m_issub = true;
			}else if(c.a <= m_mintransparency){
				m_issub = false;
			}
			if(m_issub){
				m_img.color = new Color(c.r,c.g,c.b,c.a - m_changef);
			}else{
				m_img.color = new Color(c.r,c.g,c.b,c.a + m_changef);
			}
		}
	}
}
