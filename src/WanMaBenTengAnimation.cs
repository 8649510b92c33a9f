/*
 * Every delTime seconds, spawns a human and a horse at the same random point on the minPos.x plane
 * and moves both along their local x axis at one shared random speed. After lifeTime seconds the
 * pair is hidden and returned to its pool. m_listObj and m_listSpeed are parallel lists: the speed
 * at index i belongs to the object at index i.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class WanMaBenTengAnimation : MonoBehaviour
{
    public GameObject pre;
    public GameObject horsePre;
    /// <summary>
    /// Seconds gathered since the last spawn.
    /// </summary>
    float m_time = 0.0f;
    int modelID = 1001;
    public float scale = 10;
    public float delTime = 4.0f;
    public Vector3 minPos = new Vector3(-500, 0,100);
    public Vector3 maxPos = new Vector3(500, 300,300);
    public float minSpeed = 100;
    public float maxSpeed = 300;
    public float angle = 90;
    public float lifeTime = 10;
    List<GameObject> m_listObj = new List<GameObject>();
    List<GameObject> mHumanObjPool = new List<GameObject>();
    List<GameObject> mHorseObjPool = new List<GameObject>();
    List<float> m_listSpeed = new List<float>();
    void Start ()
    {
        // These overwrite the Inspector values, so spawns always come every 4 seconds and each
        // pair always lives 10 seconds.
        lifeTime = 10.0f;
        delTime = 4.0f;
    }
	
	protected virtual void Update ()
    {
        // Both counts bound the loop so a speed is never read past the end of either list.
        for (int i = 0; i < m_listObj.Count&&i<m_listSpeed.Count; i++)
        {
            GameObject go = m_listObj[i];
            if (go != null)
            {
                // Translate works in local space here, so the direction depends on the rotation
                // set at spawn time.
                go.transform.Translate(m_listSpeed[i] * Time.deltaTime, 0, 0);
            }
        }

        m_time += Time.deltaTime;
        if (m_time>=delTime)
        {
            // Every spawn runs its own coroutine. With a 4 second gap and a 10 second life, spawns
            // at 4, 8 and 12 seconds overlap, so up to three pairs are alive at once.
            StartCoroutine(CreateInstance());
            // Resetting to 0 throws away any time past delTime, so the gaps can run slightly
            // longer than delTime.
            m_time = 0;
        }
    }

    /// <summary>
    /// Removes the entry from both lists at the same index so they stay aligned. An object that is
    /// not in the list is ignored.
    /// </summary>
    private void RemoveMoving(GameObject go)
    {
        int idx = m_listObj.IndexOf(go);
        if (idx >= 0 && idx < m_listSpeed.Count)
        {
            m_listObj.RemoveAt(idx);
            m_listSpeed.RemoveAt(idx);
        }
    }

    IEnumerator CreateInstance()
    {
        // If either prefab is missing, nothing spawns, but Update still starts a new coroutine
        // every delTime.
        if (pre != null&&horsePre!=null)
        {
            // x is always minPos.x. With the defaults, y falls in 0-300 and z in 100-300.
            Vector3 bornPos = new Vector3(minPos.x, Random.Range(minPos.y, maxPos.y), Random.Range(minPos.z,maxPos.z));
            float speed = Random.Range(minSpeed,maxSpeed);
            GameObject ins = null, horseins = null;
            // A pooled object is reused from the front of the pool before a new one is
            // instantiated.
            if (mHumanObjPool.Count == 0)
            {
                ins = Instantiate(pre, bornPos, pre.transform.rotation) as GameObject;
            }
            else
            {
                ins = mHumanObjPool[0];
                ins.SetActive(true);
                mHumanObjPool.RemoveAt(0);
            }

            ins.transform.position = bornPos;
            // Start from the prefab rotation so a reused pooled object turns by angle only once.
            ins.transform.rotation = pre.transform.rotation;
            ins.transform.Rotate(0,angle,0);
            ins.transform.localScale = new Vector3(scale,scale,scale);
            // Objects are removed from m_listObj and m_listSpeed when they return to the pool.
            m_listObj.Add(ins);
            m_listSpeed.Add(speed);

            Animation ani = ins.GetComponent<Animation>();
            if (ani != null)
            {
                ani.Play();
            }


            // The horse takes the same pooling, position, rotation and scale steps as the human.
            if (mHorseObjPool.Count == 0)
            {
                horseins = Instantiate(horsePre, bornPos, horsePre.transform.rotation) as GameObject;
            }
            else
            {
                horseins = mHorseObjPool[0];
                horseins.SetActive(true);
                mHorseObjPool.RemoveAt(0);
            }


            horseins.transform.position = bornPos;
            horseins.transform.rotation = horsePre.transform.rotation;
            horseins.transform.Rotate(0, angle, 0);
            horseins.transform.localScale = new Vector3(scale, scale, scale);
            m_listObj.Add(horseins);
            // The horse reuses the human's speed, so the pair moves side by side.
            m_listSpeed.Add(speed);

            Animation horseani = horseins.GetComponent<Animation>();
            if (horseani != null)
            {
                horseani.Play();
            }


            // Entries are removed before the objects are hidden and pooled, so Update stops moving them.
            yield return new WaitForSeconds(lifeTime);
            RemoveMoving(ins);
            RemoveMoving(horseins);
            ins.SetActive(false);
            mHumanObjPool.Add(ins);

            horseins.SetActive(false);
            mHorseObjPool.Add(horseins);
        }
        yield return 0;
    }
}
