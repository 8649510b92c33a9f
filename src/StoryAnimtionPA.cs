/*
 * Timeline asset that builds a StoryAnimationPB and starts its handoff timer right away. The delay
 * is the duration of the owner's PlayableDirector.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

[Serializable]
public class StoryAnimtionPA : PlayableAsset
{
    public ExposedReference<GameObject> mRootObj;

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        var handle = ScriptPlayable<StoryAnimationPB>.Create(graph);
        var behaviour = handle.GetBehaviour();

        double time = go.GetComponent<PlayableDirector>().duration;
        // The owner's parent is passed in, so the handoff destroys that parent and the director
        // with it.
        behaviour.Init(go.transform.parent.gameObject, time);
        return handle;
    }
}
