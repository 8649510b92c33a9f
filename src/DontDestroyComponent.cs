/*
 * Subclasses keep their GameObject alive across scene loads from the frame in which Start runs.
 */
using UnityEngine;

/// <summary>
/// 继承该组件可实现组件所挂gameobject以及脚本的DontDestroyOnLoad属性，用于声音播放任务闪屏等。
/// </summary>
internal class DontDestroyComponent : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this);
    }


}
