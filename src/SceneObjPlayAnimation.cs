/*
 * Plays the clip named mAnimationName on this object's Animation component whenever a
 * play_scene_obj_animation notification is sent, registering for it in Start and unregistering in
 * OnDestroy.
 */
using UnityEngine;


public class SceneObjPlayAnimation : MonoBehaviour
{
    Animation objAnimation;
    /// <summary>
    /// Looked up lazily and retried while missing, logging on every access until an Animation
    /// component exists.
    /// </summary>
    public Animation ObjAnimation
    {
        get
        {
            if (objAnimation == null)
            {
                objAnimation = this.GetComponent<Animation>();
            }
            if(objAnimation == null)
            {
                Debug.Log("SceneObjectEventListener : animtion lose , please check !!");
            }
            return objAnimation;
        }
    }

    public string mAnimationName ;
    public int mGroupID ;

    // Use this for initialization
    void Start()
    {
        InitListener();
    }


    void OnDestroy()
    {
        NotificationCenter.instance.RemoveObserver( this , ENotificationIDs.play_scene_obj_animation , this.PlaySceneObjAnimation );
    }

    ////////////////////////////////////handle message from outer 

    void InitListener()
    {
        NotificationCenter.instance.AddObserver( this ,  ENotificationIDs.play_scene_obj_animation , this.PlaySceneObjAnimation );
    }

    void PlaySceneObjAnimation(INotification notify)
    {
        // Every registered instance gets every notification; destroyed components, objects
        // inactive in the hierarchy and empty clip names are ignored.
        if(this != null  && ObjAnimation != null && this.gameObject.activeInHierarchy && !string.IsNullOrEmpty( mAnimationName ))
        {
            if(ObjAnimation.GetClip(mAnimationName) != null)
                ObjAnimation.Play(mAnimationName);
            else
                Debug.LogError(this.name + "object animation don`t have this name");
        }
    }
}
