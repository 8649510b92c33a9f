/*
 * Swaps the shared material on the first SkinnedMeshRenderer in its children among four assigned
 * materials. The choice depends on a red/blue flag and a fight flag. Each public setter changes
 * one flag and applies the choice again.
 */
using UnityEngine;

public class ExChangeMaterial : MonoBehaviour {

    public Material redMaterial;
    public Material blueMaterial;
    public Material fightRedMaterial;
    public Material fightBlueMaterial;

    public bool m_isRed = true;
    public bool m_isFight = false;

    SkinnedMeshRenderer skinMeshRender;

    /// <summary>
    /// Setters called before Start only store the flags, because the renderer is still null; Start
    /// then applies them.
    /// </summary>
    void Start()
    {
        skinMeshRender = GetComponentInChildren<SkinnedMeshRenderer>();
        if (!skinMeshRender)
        {
            Debug.LogError("SkinMeshRender is NULL");
            return;
        }
        Setcolor(m_isRed, m_isFight);
    }

    void Setcolor( bool isRed,  bool isfight)
    {
        if (null == skinMeshRender)
            return;

        // Exactly one branch matches each flag pair. If that branch's material is unassigned, the
        // current material stays; for example, fight and red with no fightRedMaterial leaves the
        // renderer unchanged.
        if (isfight && isRed && fightRedMaterial!=null)
        {
            skinMeshRender.sharedMaterial = fightRedMaterial;
        }
        else if (isfight && !isRed && fightBlueMaterial != null)
        {
            skinMeshRender.sharedMaterial = fightBlueMaterial;
        }
        else if (!isfight && isRed && redMaterial!=null)
        {
            skinMeshRender.sharedMaterial = redMaterial;
        }
        else if (!isfight && !isRed && blueMaterial != null)
        {
            skinMeshRender.sharedMaterial = blueMaterial;
        }
    }

    public void SetRedColor()
    {
        m_isRed = true;
        Setcolor(m_isRed, m_isFight);
    }

    public void SetBlueColor()
    {
        m_isRed = false;
        Setcolor(m_isRed, m_isFight);
    }

    public void SetIsFight(bool isfight)
    {
        m_isFight = isfight;
        Setcolor(m_isRed, m_isFight);
    }
}
