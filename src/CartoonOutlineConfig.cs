/*
 * Inspector data for a character's outline: the object to change during the super-skill scene and
 * the outline width to use there.
 */
using UnityEngine;

public class CartoonOutlineConfig : MonoBehaviour {

    [Header("大招场景时角色需要修改描边的GO")]
    public GameObject SuperSkillGO;

    [Header("大招场景时角色Shader描边宽度")]
    public float SuperSkillOutline = 1e-3f;
}
