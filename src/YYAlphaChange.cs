/*
 * Fades the alpha of every Graphic under this object, inactive ones included, from m_minalpha to
 * m_maxalpha, or the other way round. Setting m_start resets the alpha to its starting end. The
 * code then waits m_startime, moves the alpha by m_stepalpha every m_intertime until it hits the
 * far bound, and then stops.
 */
using UnityEngine;

/// <summary>
/// UI 透明度
/// </summary>
public class YYAlphaChange : MonoBehaviour
{
	public float m_minalpha;
	public bool m_start;
	
	public float m_startime = 0.1f;
	public float m_intertime = 0.03f;
	public float m_stepalpha = 0.05f;
	public float m_maxalpha = 1;
	public bool m_isfrom0to1 = true;

	/// <summary>
	/// While this is true nothing animates. Awake only applies the starting alpha; the fade waits
	/// until m_start is set.
	/// </summary>
	bool m_startLock = true;

	int m_timer;
	float m_t;
	float m_curralpha;
	/// <summary>
	/// 0 is waiting, 1 is fading and 2 is finished. In state 2 the next frame sets the lock.
	/// </summary>
	int m_changingstate;
	float m_frame;
	UnityEngine.UI.Graphic[] m_arr;
	void Awake(){
		m_arr = transform.GetComponentsInChildren<UnityEngine.UI.Graphic>(true);
		if (m_maxalpha > 1) {
			m_maxalpha = 1;
		}
		if (m_minalpha < 0) {
			m_minalpha = 0;
		}

		if(m_isfrom0to1){
			m_curralpha = m_minalpha;
		}else{
			m_curralpha = m_maxalpha;
		}

		SetAlpha (m_curralpha);
	}

	void SetAlpha(float v){
		if (m_arr == null) {
			return;
		}
		for (int i = 0; i < m_arr.Length; i++) {
			if(null != m_arr[i]){
				Color c = m_arr [i].color;
				c.a = v;
				m_arr[i].color = c;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (m_start) {
			m_changingstate = 0;
			m_frame = 0;
			m_t = 0;
			
			// The Graphics are gathered again here, so children added after Awake also fade.
			m_arr = transform.GetComponentsInChildren<UnityEngine.UI.Graphic>(true);
			if (m_maxalpha > 1) {
				m_maxalpha = 1;
			}
			if (m_minalpha < 0) {
				m_minalpha = 0;
			}
			if(m_isfrom0to1){
				m_curralpha = m_minalpha;
			}else{
				m_curralpha = m_maxalpha;
			}

			SetAlpha (m_curralpha);
			m_start = false;
			m_startLock = false;
		}

		if (!m_startLock) {
			//渐变中...
			if (m_changingstate == 1) {
				m_frame += Time.deltaTime;
				// At most one step happens per frame. With the defaults, 0 to 1 takes 20 steps of
				// 0.05, about 0.6 seconds if frames are shorter than 0.03 seconds.
				if (m_frame >= m_intertime) {
					m_frame = 0;
					if(m_isfrom0to1){
						m_curralpha += m_stepalpha;
					}else{
						m_curralpha -= m_stepalpha;
					}

					// Clamping to either bound ends the fade.
					if (m_curralpha > m_maxalpha) {
						m_curralpha = m_maxalpha;
						m_changingstate = 2;
					}
					if (m_curralpha < m_minalpha) {
						m_curralpha = m_minalpha;
						m_changingstate = 2;
					}

					SetAlpha (m_curralpha);
				}
			}
			//等待...
			else if (m_changingstate == 0) {
				m_t += Time.deltaTime;
				if (m_t>m_startime) {
					m_changingstate = 1;
				}

			} else {
				m_startLock = true;
			}
		}
	}
	
}
