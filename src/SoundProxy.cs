/*
 * Sound proxy whose members hold no logic: clips passed in are not kept, lookups return null and
 * play calls do nothing.
 */
using UnityEngine;

internal class SoundProxy : Proxy<SoundProxy>
{
    public SoundProxy()
    {
    }

    public override void Init()
    {
    }

    public void AddAudioClip(EAudioType e, AudioClip clip)
    {
    }

    public AudioClip GetAudioClip(EAudioType e)
    {
        return null;
    }

    public void PlayAudioEffect(EAudioType e)
    {
    }    
}
