/*
 * Makes scenery between this object and the PVE player see-through. Every half second a coroutine
 * casts a ray from this transform toward the player and keeps Mask as the objects currently hit.
 * Newly hit objects get a transparent shader and fade down, and objects no longer hit fade back up
 * and get their saved shaders back. Objects still fading sit in InTransparentList or
 * OutTransparentList, which Update advances each frame. CameraMaskInfo reaches those lists through
 * the static instance, so it works against whichever PlayerObstructShow ran Awake last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AssetBundles;
using Game.PVE;

public class PlayerObstructShow : MonoBehaviour
{
    public static PlayerObstructShow instance;

    public List<CameraMaskInfo> Mask;
    public List<CameraMaskInfo> InTransparentList;//正在过渡成透明的集合
    public List<CameraMaskInfo> OutTransparentList;//正在过渡成实体的集合
    RaycastHit[] hitInfo;
    Vector3 player_pos;

    /// <summary>
    /// Start replaces this with a mask for layer 10 alone.
    /// </summary>
    int layerMask = 1;
    /// <summary>
    /// Seconds between ray checks.
    /// </summary>
    float check_time = 0.5f;

    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        layerMask = 1<<10;
        Mask = new List<CameraMaskInfo>();
        InTransparentList = new List<CameraMaskInfo>();
        OutTransparentList = new List<CameraMaskInfo>();
    }
    void OnEnable()
    {
        if (this.enabled == true)
        {
            // OnEnable runs before Start, so the coroutine's first pass sees Mask still null and
            // waits one interval.
            StartCoroutine(IEMask());
        }
    }
    void OnDestroy()
    {
        ClearMask();
    }
    public void ClearMask()
    {
        Mask.Clear();
        InTransparentList.Clear();
        OutTransparentList.Clear();
    }
    IEnumerator IEMask()
    {
        while (true)
        {
            // Waits while a manager exists without a player. With no manager at all the coroutine
            // ends, and only a later OnEnable starts it again.
            if (PVEManager.GetInstance != null && PVEManager.Instance.PlayerTraveller == null)
            {
                yield return new WaitForSeconds(check_time);
                continue;
            }
            if (Mask == null)
            {
                yield return new WaitForSeconds(check_time);
                continue;
            }
            if (PVEManager.GetInstance != null)
            {
                player_pos = PVEManager.Instance.PlayerTraveller.Position;
            }
            else
            {
                yield break;
            }
            // Only colliders on layer 10 within 100 units along the direction to the player are
            // hit.
            hitInfo = Physics.RaycastAll(this.transform.position, (player_pos - this.transform.position).normalized, 100, layerMask);
            bool isexit;
            // Walks backwards so RemoveAt doesn't skip entries. Anything in Mask that the ray no
            // longer hits starts fading back in.
            for (int i = Mask.Count - 1; i >= 0; i--)
            {
                isexit = false;
                for (int j = 0; j < hitInfo.Length; j++)
                {
                    if (Mask[i].GetObj() == hitInfo[j].collider.gameObject)
                    {
                        isexit = true;
                        break;
                    }
                }
                if (!isexit)
                {
                    Mask[i].PutOutTransparent();
                    Mask.RemoveAt(i);
                }
            }
            // Hit objects not yet in Mask get a new entry that starts turning transparent.
            for (int j = 0; j < hitInfo.Length; j++)
            {
                isexit = false;
                for (int i = 0; i < Mask.Count; i++)
                {
                    if (hitInfo[j].collider.gameObject == Mask[i].GetObj())
                    {
                        isexit = true;
                        break;
                    }
                }
                if (!isexit)
                {
                    CameraMaskInfo cm = new CameraMaskInfo(hitInfo[j].collider.gameObject);
                    cm.PutInTransparent();
                    Mask.Add(cm);
                }
            }
            yield return new WaitForSeconds(check_time);
        }
    }
    void Update()
    {
        // Walks backwards because Sub and Add remove finished entries from the list being walked.
        for (int i = InTransparentList.Count - 1; i >= 0; i--)
        {
            InTransparentList[i].Sub();
        }
        for (int i = OutTransparentList.Count - 1; i >= 0; i--)
        {
            OutTransparentList[i].Add();
        }
    }
}
/// <summary>
/// Tracks one obstructing GameObject and the shaders its materials had before the swap. The saved
/// shaders are index-aligned with the material order GetMaterials returns, and SetPreShader relies
/// on that order and count staying the same.
/// </summary>
public class CameraMaskInfo
{
    GameObject obj;//保存被阻挡物的索引。
    Shader[] preMaterialShader;//保存原有的Shader
    public bool isDestroy;
    public CameraMaskInfo(GameObject obj)
    {
        this.obj = obj;
    }
    public GameObject GetObj()
    {
        return this.obj;
    }
    public Shader[] GetpreMaterialShader()
    {
        return this.preMaterialShader;
    }
    public Material[] GetMaterials(GameObject p_obj)
    {
        List<Material> retList = new List<Material>();
        // Renderer.materials returns per-renderer material instances, so colour and shader changes
        // touch only this object's renderers.
        Renderer[] ret = obj.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < ret.Length; i++)
        {
            retList.AddRange(ret[i].materials);
        }
        return retList.ToArray();
    }

    /// <summary>
    /// If the object is still fading back, that existing entry moves to the fading-out list and its
    /// saved shaders are copied here, so the transparent shader is never stored as an original.
    /// Otherwise the current shaders are saved and replaced.
    /// </summary>
    public void PutInTransparent()
    {

        int index = -1;
        for (int i = 0; i < PlayerObstructShow.instance.OutTransparentList.Count; i++)
        {

            if (PlayerObstructShow.instance.OutTransparentList[i].GetObj() == this.obj)
            {
                index = i;
                this.preMaterialShader = PlayerObstructShow.instance.OutTransparentList[i].GetpreMaterialShader();
                PlayerObstructShow.instance.InTransparentList.Add(PlayerObstructShow.instance.OutTransparentList[i]);
                PlayerObstructShow.instance.OutTransparentList.RemoveAt(i);
                break;
            }
        }
        if (index == -1)
        {
            Material[] ColorMaterials = this.GetMaterials(obj);
            preMaterialShader = new Shader[ColorMaterials.Length];
            for (int k = 0; k < ColorMaterials.Length; k++)
            {
                preMaterialShader[k] = ColorMaterials[k].shader;
                ColorMaterials[k].shader = AssetManager.GetShader("Legacy Shaders/Transparent/Diffuse");
            }
            PlayerObstructShow.instance.InTransparentList.Add(this);
        }
    }
    /// <summary>
    /// Matches by GameObject because the entry in Mask may be a different CameraMaskInfo from the
    /// one in the fading list. An object that already finished fading down is added itself.
    /// </summary>
    public void PutOutTransparent()
    {
        int index = -1;
        for (int i = 0; i < PlayerObstructShow.instance.InTransparentList.Count; i++)
        {
            if (PlayerObstructShow.instance.InTransparentList[i].GetObj() == this.obj)
            {
                index = i;

                PlayerObstructShow.instance.OutTransparentList.Add(PlayerObstructShow.instance.InTransparentList[i]);
                PlayerObstructShow.instance.InTransparentList.RemoveAt(i);
                break;
            }
        }
        if (index == -1)
        {
            PlayerObstructShow.instance.OutTransparentList.Add(this);
        }
    }
    /// <summary>
    /// Alpha rises by 2 per second. At 0.95 or above it is set to 1, the original shaders are put
    /// back, and fading stops. An object with no materials stops fading at once.
    /// </summary>
    public void Add()
    {
        Material[] ColorMaterials = this.GetMaterials(obj);
        for (int i = 0; i < ColorMaterials.Length; i++)
        {
            ColorMaterials[i].color = new Color(ColorMaterials[i].color.r, ColorMaterials[i].color.g, ColorMaterials[i].color.b, ColorMaterials[i].color.a + Time.deltaTime * 2f);
        }
        if (ColorMaterials.Length == 0 || ColorMaterials[0].color.a >= 0.95f)
        {
            for (int i = 0; i < ColorMaterials.Length; i++)
            {
                ColorMaterials[i].color = new Color(ColorMaterials[i].color.r, ColorMaterials[i].color.g, ColorMaterials[i].color.b, 1f);
            }
            SetPreShader();
            PlayerObstructShow.instance.OutTransparentList.Remove(this);
        }
    }
    /// <summary>
    /// Alpha falls by 2 per second and stops at 0.3 or below, judged on the first material alone;
    /// from 1 that takes about 0.35 s. The transparent shader stays until Add finishes the fade
    /// back.
    /// </summary>
    public void Sub()
    {
        Material[] ColorMaterials = this.GetMaterials(obj);
        for (int i = 0; i < ColorMaterials.Length; i++)
        {
            ColorMaterials[i].color = new Color(ColorMaterials[i].color.r, ColorMaterials[i].color.g, ColorMaterials[i].color.b, ColorMaterials[i].color.a - Time.deltaTime * 2f);
        }
        if (ColorMaterials.Length == 0 || ColorMaterials[0].color.a <= 0.3f)
        {
            PlayerObstructShow.instance.InTransparentList.Remove(this);
        }
    }
    /// <summary>
    /// Restores shaders by index, matching the order in which they were saved.
    /// </summary>
    void SetPreShader()
    {
        Material[] ColorMaterials = this.GetMaterials(obj);
        for (int i = 0; i < ColorMaterials.Length; i++)
        {
            ColorMaterials[i].shader = preMaterialShader[i];
        }
    }
}
