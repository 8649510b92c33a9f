/*
 * Holds the shared static helpers for battle scenes: playing background and fight sounds,
 * measuring distances, and mirroring offsets by battle side. It also finds actor bind points,
 * works out animation lengths, sets layers, sorting and culling masks, adjusts outlines and faces,
 * and loads or destroys prefabs. Many overloads only unwrap a GameObject or Transform and pass it
 * to a Vector3, Transform or BindPoint version, so the real logic sits in a few core methods. The
 * iterator helpers yield BattleWait objects. ForceCompleteEnumerator can later drain those
 * iterators at once, calling ForceComplete on each BattleWait it meets.
 */
using UnityEngine;
using System.Collections;
using System;
using Assets.Game.Proxy.Player;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace Battle
{
    /// <summary>
    /// Sealed holder for static helpers; it keeps no state of its own and reads scene-wide
    /// singletons such as AudioManager, ResourceManager and BattleSceneControl.
    /// </summary>
    internal sealed class BattleHelper
    {
        /// <summary>
        /// The private constructor stops instances, because every member is static.
        /// </summary>
        private BattleHelper() { }

        /// <summary>
        /// Background music uses the 2D space type and the eOnly create type with no owning object,
        /// while fight sounds below use 3D, eNew and an owner GameObject.
        /// </summary>
        public static void PlayBgAudio(string audioName)
        {
            AudioManager.Instance.PlayAudioFilter(
                AudioManager.AudioType.eBGMusic, audioName,
                AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, true, 0f, null, 1000f);
        }
        /// <summary>
        /// As an iterator, none of this body runs until the caller starts stepping it. The skip
        /// checks are made on the first step, and the sound plays only after the BattleWait yielded
        /// at the delay completes.
        /// </summary>
        public static IEnumerator PlayFightAudio(VOSkill voSkill, string audioName, int delayTime, GameObject go)
        {
            // A null name and the literal text "null" both mean the skill has no sound, so nothing
            // is waited for or played.
            if (audioName == null || audioName == "null")
            {
                yield break;
            }
            // A skill with isForceRelease set plays no fight sound; FlashWhiteRole makes the same
            // check.
            if (voSkill != null && voSkill.isForceRelease)
            {
                yield break;
            }
            yield return new BattleWait(delayTime);
            AudioManager.Instance.PlayAudioFilter(
                AudioManager.AudioType.eFight, audioName,
                AudioManager.AudioSpaceType.e3D, AudioManager.AudioCreateType.eNew, false, 0f, go, 1000f);
        }
        public static float Distance(GameObject go, Vector3 pos)
        {
            return Distance(go.transform.position, pos);
        }
        public static float Distance(GameObject goA, GameObject goB)
        {
            return Distance(goA.transform.position, goB.transform.position);
        }
        public static float Distance(Vector3 posA, Vector3 posB)
        {
            return Vector3.Distance(posA, posB);
        }
        /// <summary>
        /// 根据左右偏转量,将偏移量翻转得到
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="side"></param>
        /// <returns></returns>
        public static Vector3 GetOffset(Vector3 offset, BattleSideType side)
        {
            // Left-side offsets are used as given. For the right side, reflecting across the
            // normal (0,0,1) negates only z, so (1,2,3) becomes (1,2,-3).
            return (side == BattleSideType.Left) ? offset : Vector3.Reflect(offset, new Vector3(0, 0, 1));
        }
        /// <summary>
        /// offsetStr is a config string in the '$'-separated form that GetCfgPos parses.
        /// </summary>
        public static Vector3 GetOffset(string offsetStr, BattleSideType side)
        {
            Vector3 offset = GetCfgPos(offsetStr);
            return GetOffset(offset, side);
        }
        public static void SetOffset(GameObject go, string offsetStr, BattleSideType side)
        {
            Vector3 offset = GetCfgPos(offsetStr);
            SetOffset(go.transform, offset, side);
        }
        public static void SetOffset(GameObject go, Vector3 offset, BattleSideType side)
        {
            SetOffset(go.transform, offset, side);
        }
        public static void SetOffset(Transform trans, Vector3 offset, BattleSideType side)
        {
            // The offset is mirrored for the side and then added to the current world position, so
            // repeated calls keep moving the object.
            offset = GetOffset(offset, side);
            trans.position += offset;
        }
        public static Vector3 GetFrontPos(Transform trans, Vector3 offset)
        {
            // The offset scales the forward vector component by component rather than along it.
            // Forward (0,0,1) with offset (2,0,3) gives (0,0,3), so only the axes where forward is
            // non-zero take effect.
            Vector3 tmpOffset = trans.forward;
            tmpOffset.Scale(offset);
            return trans.position + tmpOffset;
        }
        public static Vector3 GetFrontPos(Transform trans, float offset = 1.0f)
        {
            // With the default offset this is a point one unit ahead of the transform along its
            // facing.
            return trans.position + trans.forward * offset;
        }
        public static Vector3 GetFrontPos(GameObject go, float offset = 1.0f)
        {
            return GetFrontPos(go.transform, offset);
        }
        /// <summary>
        /// Measures from go to the point offset units in front of goTarget, not to goTarget itself.
        /// </summary>
        public static float GetFrontPosDistance(GameObject go, GameObject goTarget, float offset = 1.0f)
        {
            Vector3 pos = GetFrontPos(goTarget, offset);
            return Distance(go, pos);
        }

        public static float GetAnimationTime(IBattleActor battleActor, string name)
        {
            return GetAnimationTime(battleActor.animation, name);
        }

        /// <summary>
        /// Returns the clip length in seconds, or 0 when the Animation has no clip of that name, so
        /// callers wait for nothing rather than fail.
        /// </summary>
        public static float GetAnimationTime(Animation animation, string name)
        {
            AnimationClip clip = animation.GetClip(name);
            if (null != clip)
            {
                // The clip is looked up a second time here; the result is the same clip already
                // checked above.
                return animation.GetClip(name).length;
            }
            return 0f;
        }

        /// <summary>
        /// Unlike the Animation overload, this one has no null guard, so a missing Animation
        /// component or clip throws.
        /// </summary>
        public static float GetAnimationTime(GameObject go, string name)
        {
            return go.GetComponent<Animation>().GetClip(name).length;
        }
        /// <summary>
        /// This is not an iterator, so the animation starts playing at the moment of the call, and
        /// the returned BattleWait covers the clip length.
        /// </summary>
        public static IEnumerator WaitFromAnimationComplete(IBattleActor battleActor, string animName)
        {
            float animTime = GetAnimationTime(battleActor.animation, animName);
            battleActor.PlayAnimation(animName);
            return new BattleWait(animTime);
        }
        public static IEnumerator WaitFormAnimationComplete(Animation animation, string animName)
        {
            float animTime = GetAnimationTime(animation, animName);
            animation.Play(animName);
            return new BattleWait(animTime);
        }
        /// <summary>
        /// Plays the clips one after another as an iterator. StopAll cuts the previous clip, and
        /// each wait lasts the length of the clip just started; a missing clip waits 0.
        /// </summary>
        public static IEnumerator WaitFormAnimationComplete(Animation animation, string[] animNames)
        {
            for (int i = 0; i < animNames.Length; i++)
            {
                var animName = animNames[i];
                float animTime = GetAnimationTime(animation, animName);
                animation.Play(animName, PlayMode.StopAll);
                yield return new BattleWait(animTime);
            }
        }

        /// <summary>
        /// Needs at least three elements; any extra are ignored.
        /// </summary>
        public static Vector3 PosToVector3(float[] pos)
        {
            return new Vector3(pos[0], pos[1], pos[2]);
        }
        /// <summary>
        /// 绕X轴翻转
        /// </summary>
        /// <param name="go"></param>
        public static void FlipX(GameObject go)
        {
            // Negates the z scale, so calling it twice gives back the original scale.
            go.transform.localScale = new Vector3(go.transform.localScale.x, go.transform.localScale.y, go.transform.localScale.z * -1);
        }
        /// <summary>
        /// Negates the x scale; like FlipX, a second call undoes it.
        /// </summary>
        public static void FlipY(GameObject go)
        {
            go.transform.localScale = new Vector3(go.transform.localScale.x * -1, go.transform.localScale.y, go.transform.localScale.z);
        }
        /// <summary>
        /// 沿Y轴翻转180度
        /// </summary>
        /// <param name="go"></param>
        public static void Rotate180(GameObject go)
        {
            // Turns the object 180 degrees about its local y axis; two calls restore the old
            // facing.
            go.transform.Rotate(new Vector3(0, 180, 0));
        }
        /// <summary>
        /// The effect is placed at the target's bind point world position only once and is not
        /// parented, so it does not follow the target afterwards.
        /// </summary>
        public static GameObject AddEffectToScene(string abName, string animName, GameObject target, BindPointType bpt)
        {
            GameObject go = InstantiateGO(abName, animName);
            BindPoint bp = target.GetComponentInChildren<BindPoint>();
            Vector3 pos = GetBindPointPos(bp, bpt);
            go.transform.position = pos;
            return go;
        }
        public static GameObject AddEffectToSideCenter(string ab, BattleSideType side)
        {
            GameObject go = InstantiateGO(ab, ab);
            // A failed load gives null, as AbsBattleActor's bound effects do.
            if (go == null)
            {
                return null;
            }
            go.transform.position = GetSceneLeftRightCenter(side);
            return go;
        }
        /// <summary>
        /// Unity throws if the tag is not defined in the project's tag list.
        /// </summary>
        public static void SetTargetTag(GameObject go, string tag)
        {
            go.transform.tag = tag;
        }
        /// <summary>
        /// A null collection is a no-op, but a null element in it is not guarded.
        /// </summary>
        public static void SetTargetsTag(IEnumerable<IBattleActor> targets, string tag)
        {
            if (null == targets) { return; }

            foreach (IBattleActor item in targets)
            {
                SetTargetTag(item.gameobject, tag);
            }
        }
        private static GameObject AddEffect(string abName, string animName, GameObject target, BindPointType bpt)
        {
            GameObject go = InstantiateGO(abName, animName);
            BindPoint bp = GetBindPoint(go);
            GameObject bpGo = GetBindPointGO(bp, bpt);
            go.transform.parent = bpGo.transform;
            go.transform.localPosition = GetBindPointOffset(bp, bpt);
            return go;
        }
        public static BindPoint GetBindPoint(GameObject go)
        {
            return go.GetComponentInChildren<BindPoint>();
        }
        public static GameObject GetBindPointGO(GameObject go, BindPointType bpt)
        {
            BindPoint bp = GetBindPoint(go);
            return GetBindPointGO(bp, bpt);
        }
        /// <summary>
        /// Returns the child object for a bind point kind. BloodFont, HP and any other kind reach
        /// the default branch, log an error and return null.
        /// </summary>
        public static GameObject GetBindPointGO(BindPoint bp, BindPointType bpt)
        {
            GameObject go;
            switch (bpt)
            {
                case BindPointType.Head:
                    go = bp.m_Head;
                    break;

                case BindPointType.Chest:
                    go = bp.m_Chest;
                    break;

                case BindPointType.Emit:
                    go = bp.m_Emit;
                    break;

                case BindPointType.FootCenter:
                    go = bp.m_FootCenter;
                    break;

                case BindPointType.GOPos:
                    go = bp.gameObject;
                    break;
                case BindPointType.ShadowCenter:
                    go = bp.m_ShadowCenter;
                    break;
                default:
                    go = bp.gameObject;
                    Debug.LogError("GetBindPort Error, cant find!:" + bpt);
                    return null;
            }
            // A BindPoint whose slot for this kind is empty falls back to the BindPoint's own
            // object, after logging a warning whose format string comes from the message config.
            if (null == go)
            {
                Debug.LogWarningFormat(Singleton<CommonMsgConfig>.instance.GetString(1042), bpt);
                go = bp.gameObject;
            }
            return go;
        }
        /// <summary>
        /// These are the local offsets that go with GetBindPointGO. GOPos has no offset, and
        /// unknown kinds log and return the zero vector.
        /// </summary>
        public static Vector3 GetBindPointOffset(BindPoint bp, BindPointType bpt)
        {
            switch (bpt)
            {
                case BindPointType.Head:
                    return bp.m_OffsetHead;
                case BindPointType.Chest:
                    return bp.m_OffsetChest;
                case BindPointType.Emit:
                    return bp.m_OffsetEmit;
                case BindPointType.FootCenter:
                    return bp.m_OffsetFootCenter;
                case BindPointType.GOPos:
                    return Vector3.zero;
                case BindPointType.ShadowCenter:
                    return bp.m_OffsetShadowCenter;
                default:
                    Debug.LogError("GetBindPort Error, cant find!:" + bpt);
                    return default(Vector3);
            }
        }
        public static Vector3 GetBindPointPos(GameObject go, BindPointType bpt)
        {
            BindPoint bp = GetBindPoint(go);
            return GetBindPointPos(bp, bpt);
        }
        /// <summary>
        /// Unlike the two methods above, this also handles BloodFont and HP, and it returns world
        /// positions from the BindPoint instead of objects or local offsets.
        /// </summary>
        public static Vector3 GetBindPointPos(BindPoint bp, BindPointType bpt)
        {
            switch (bpt)
            {
                case BindPointType.Head:
                    return bp.WorldPosHead;
                case BindPointType.Chest:
                    return bp.WorldPosChest;
                case BindPointType.Emit:
                    return bp.WorldPosEmit;
                case BindPointType.FootCenter:
                    return bp.WorldPosFootCenter;
                case BindPointType.GOPos:
                    return bp.WorldPosGOPos;
                case BindPointType.ShadowCenter:
                    return bp.WorldShadowCenter;
                case BindPointType.BloodFont:
                    return bp.WorldBloodFont;
                case BindPointType.HP:
                    return bp.WorldPosHP;
                default:
                    Debug.LogError("GetBindPort Error, cant find!:" + bpt);
                    return default(Vector3);
            }
        }
        /// <summary>
        /// 所有目标的中心位置
        /// </summary>
        /// <param name="targets"></param>
        /// <returns></returns>
        public static Vector3 GetTargetsCenter(IEnumerable<IBattleActor> targets)
        {
            // Copies into a list first so the list overload can index it; a null collection throws
            // inside ToList.
            return GetTargetsCenter(ToList(targets));
        }

        public static Vector3 GetTargetsCenter(List<IBattleActor> targets)
        {
            // An empty list gives the world origin rather than an error.
            if (targets.Count <= 0) { return Vector3.zero; }

            // Each later position is averaged with the running result instead of summed. For x
            // positions 0, 4 and 8 the running value goes 0, then 2, then 5, so later targets
            // carry more weight than earlier ones.
            Vector3 posCenter = targets[0].gameobject.transform.position;
            for (int i = 1; i < targets.Count; i++)
            {
                IBattleActor target = targets[i];
                // A target standing exactly on the running center leaves it unchanged.
                if (posCenter != target.gameobject.transform.position)
                {
                    posCenter = target.gameobject.transform.position + posCenter;
                    posCenter *= 0.5f;
                }
            }
            return posCenter;
        }
        public static List<T> ToList<T>(IEnumerable<T> targets)
        {
            List<T> ret = new List<T>();
            foreach (T item in targets)
            {
                ret.Add(item);
            }
            return ret;
        }
        /// <summary>
        /// 动作的总久
        /// </summary>
        /// <param name="battleActor"></param>
        /// <param name="animNames"></param>
        /// <returns></returns>
        public static int GetMoveAnimsTotalTime(IBattleActor battleActor, string[] moveAnims, int[] moveTimes)
        {
            // The result is in milliseconds. moveTimes must be at least as long as moveAnims, or
            // indexing throws.
            int tot = 0;
            for (int i = 0; i < moveAnims.Length; i++)
            {
                // -1 means "use the clip length": a 1.25 s clip adds (int)(1000*1.25) = 1250. Any
                // other value, including 0, is added as it is.
                if (moveTimes[i] == -1)
                {
                    tot += (int)(1000 * BattleHelper.GetAnimationTime(battleActor.animation, moveAnims[i]));
                }
                else
                {
                    tot += moveTimes[i];
                }
            }
            return tot;
        }
        /// <summary>
        /// 根据Actor的大小调整该物体的大小
        /// </summary>
        /// <param name="go"></param>
        /// <param name="vo"></param>
        public static void SetEffectScale(GameObject go, VOBattleActor vo)
        {
            if (go == null)
            {
                return;
            }
            float sacle = vo.cfgBattleActor.Scale;
            go.transform.localScale = new Vector3(sacle, sacle, sacle);
        }
        /// <summary>
        /// 保持Y轴为初始化的值
        /// </summary>
        /// <param name="go"></param>
        /// <param name="org"></param>
        public static void CopyPosY(GameObject go, ref Vector3 org)
        {
            org.y = go.transform.position.y;
        }

        /// <summary>
        /// Same conversion as PosToVector3; it needs at least three elements.
        /// </summary>
        public static Vector3 ArrToVec3(float[] pos)
        {
            return new Vector3(pos[0], pos[1], pos[2]);
        }

        /// <summary>
        /// Any element that is not an integer makes int.Parse throw, so no partial array is
        /// returned.
        /// </summary>
        public static int[] StrToInts(string[] strs)
        {
            int[] ret = new int[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                ret[i] = int.Parse(strs[i]);
            }
            return ret;
        }
        /// <summary>
        /// 死亡动作 优先使用主动技能传入动作
        /// </summary>
        /// <param name="voSkill"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static string GetDieAnimation(VOSkill voSkill, IBattleActor target)
        {
            if (voSkill == null)
            {
                return target.VOBattleActor.cfgBattleActor.Anim_die0;
            }
            // Die_anim_id 0, 1 and 2 choose die0, die1 and die2; any other id falls back to die0.
            switch (voSkill.cfgSkillEx.Die_anim_id)
            {
                case 0:
                    return target.VOBattleActor.cfgBattleActor.Anim_die0;
                case 1:
                    return target.VOBattleActor.cfgBattleActor.Anim_die1;
                case 2:
                    return target.VOBattleActor.cfgBattleActor.Anim_die2;
                default:
                    return target.VOBattleActor.cfgBattleActor.Anim_die0;
            }
        }
        /// <summary>
        /// Index 0, 1 and 2 choose idle, idle1 and idle2; any other index falls back to the base
        /// idle.
        /// </summary>
        public static string GetIdleAnimation(int index, IBattleActor target)
        {
            switch (index)
            {
                case 0:
                    return target.VOBattleActor.cfgBattleActor.Anim_idle;
                case 1:
                    return target.VOBattleActor.cfgBattleActor.Anim_idle1;
                case 2:
                    return target.VOBattleActor.cfgBattleActor.Anim_idle2;
                default:
                    return target.VOBattleActor.cfgBattleActor.Anim_idle;
            }
        }
        /// <summary>
        /// 获取左右据地的中心点
        /// </summary>
        /// <param name="side"></param>
        /// <returns></returns>
        public static Vector3 GetSceneLeftRightCenter(BattleSideType side)
        {
            return side == BattleSideType.Right ?
                BattleSceneControl.instance.SceneCenterLeft : BattleSceneControl.instance.SceneCenterRight;
        }

        /// <summary>
        /// Splits on '$' and reads the first three parts as x, y and z.
        /// </summary>
        public static Vector3 GetCfgPos(string pos)
        {
            // Config positions are '$'-separated, for example "1$0.5$-2" gives (1, 0.5, -2). Fewer
            // than three parts throw, extra parts are ignored, and float.Parse uses the invariant
            // culture, so "0.5" reads the same in every locale.
            string[] posArray = pos.Split('$');
            Vector3 ret = Vector3.zero;
            ret.x = float.Parse(posArray[0], CultureInfo.InvariantCulture);
            ret.y = float.Parse(posArray[1], CultureInfo.InvariantCulture);
            ret.z = float.Parse(posArray[2], CultureInfo.InvariantCulture);
            return ret;
        }

        public static T GetComponentAnyway<T>(GameObject go) where T : MonoBehaviour
        {
            return GetComponentAnyway<T>(go.transform);
        }

        /// <summary>
        /// Returns the existing component, or adds one when none is found, so the result is
        /// normally non-null.
        /// </summary>
        public static T GetComponentAnyway<T>(Transform trans) where T : MonoBehaviour
        {
            T script = trans.GetComponent<T>();
            if (null == script)
            {
                script = trans.gameObject.AddComponent<T>();
            }
            return script;
        }

        /// <summary>
        /// Inside-out insertion shuffle. Element i goes in at a random index from 0 to i, since
        /// Random.Range's integer upper bound is exclusive. For example, [a,b] becomes [b,a] when b
        /// is inserted at 0. source itself is not changed.
        /// </summary>
        public static List<T> ListShuffle<T>(List<T> source)
        {
            List<T> ret = new List<T>();
            for (int i = 0; i < source.Count; i++)
            {
                ret.Insert(UnityEngine.Random.Range(0, i + 1), source[i]);
            }
            return ret;
        }

        /// <summary>
        /// A null list is a no-op; each actor whose gameobject is null is skipped by the overload
        /// below.
        /// </summary>
        public static void SetLayerRecursively(LayerType layer, List<IBattleActor> bas)
        {
            if (null == bas) { return; }

            for (int i = 0; i < bas.Count; i++)
            {
                SetLayerRecursively(layer, bas[i]);
            }
        }

        public static void SetLayerRecursively(LayerType layer, IBattleActor ba)
        {
            if (null == ba.gameobject) { return; }
            SetLayerRecursively(layer, ba.gameobject);
        }

        /// <summary>
        /// Sets the root's layer here, because the int overload changes only descendants.
        /// </summary>
        public static void SetLayerRecursively(LayerType layer, GameObject go)
        {
            go.layer = (int)layer;
            SetLayerRecursively((int)layer, go);
        }

        /// <summary>
        /// Walks the hierarchy depth first and sets every child and grandchild, but not go itself.
        /// </summary>
        public static void SetLayerRecursively(int layer, GameObject go)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Transform child = go.transform.GetChild(i);
                child.gameObject.layer = layer;
                SetLayerRecursively(layer, child.gameObject);
            }
        }

        /// <summary>
        /// ORs one bit per layer into the mask, replacing the camera's whole mask. Layers 0 and 8
        /// give 1 | 256 = 257; an empty list gives 0, which culls everything.
        /// </summary>
        public static void SetCullMask(List<LayerType> layers, Camera camera)
        {
            int mask = 0;
            for (int i = 0; i < layers.Count; i++)
            {
                LayerType type = layers[i];
                mask |= GetLayerMask((int)type);
            }
            camera.cullingMask = mask;
        }

        static int GetLayerMask(int layer)
        {
            // For layer 0 this gives 1, which equals 1 << 0, so every layer maps to its single
            // bit.
            return layer == 0 ? 0x00000001 : 1 << layer;
        }

        /// <summary>
        /// Only SkinnedMeshRenderers are changed, all put on the "Roles" sorting layer with order
        /// 10 - order. order 3 gives 7, and larger inputs give lower sorting orders.
        /// </summary>
        public static void SetSortingOrderRecursively(int order, GameObject go)
        {
            SkinnedMeshRenderer[] renders = go.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer render in renders)
            {
                render.sortingOrder = 10 - order;
                render.sortingLayerID = SortingLayer.NameToID("Roles");
                render.sortingLayerName = "Roles";
            }
        }
        public static void FaceTo(GameObject go, Vector3 location)
        {
            // Points the forward axis straight at the location, including any height difference,
            // so the object can tilt up or down.
            Vector3 from = location - go.transform.position;
            from.Normalize();
            go.transform.forward = from;
        }
        /// <summary>
        /// 获取原来卡通化描边
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        public static float GetOrgCartoonOutline(GameObject go)
        {
            CartoonOutlineConfig config = go.GetComponent<CartoonOutlineConfig>();
            if (config == null)
            {
                return -1;
            }
            var superSkillGO = config.SuperSkillGO;
            if (superSkillGO == null)
            {
                return -1;
            }
            var skinnedMeshRenderer = superSkillGO.GetComponent<SkinnedMeshRenderer>();
            // Renderer.material gives this renderer its own material instance, so reading or
            // changing it does not touch the shared asset.
            var material = skinnedMeshRenderer.material;
            if (material == null)
            {
                return -1;
            }
            return material.GetFloat("_fOutlineWidth");
        }

        /// <summary>
        /// Returns the configured super-skill outline width, or -1 when the object has no
        /// CartoonOutlineConfig.
        /// </summary>
        public static float GetCfgCartoonOutline(GameObject go)
        {
            CartoonOutlineConfig config = go.GetComponent<CartoonOutlineConfig>();
            if (config == null)
            {
                return -1;
            }
            return config.SuperSkillOutline;
        }
        /// <summary>
        /// Negative values are ignored. The -1 that the two getters return for "not available" can
        /// therefore be passed back here safely, and it changes nothing.
        /// </summary>
        public static void SetCartoonOutline(GameObject go, float value)
        {
            if (value < 0)
            {
                return;
            }
            CartoonOutlineConfig config = go.GetComponent<CartoonOutlineConfig>();
            if (config == null)
            {
                return;
            }
            var superSkillGO = config.SuperSkillGO;
            if (superSkillGO == null)
            {
                return;
            }
            var skinnedMeshRenderer = superSkillGO.GetComponent<SkinnedMeshRenderer>();
            var material = skinnedMeshRenderer.material;
            if (material == null)
            {
                return;
            }
            material.SetFloat("_fOutlineWidth", value);
        }
        /// <summary>
        /// Collects BattleID values in list order; a null list throws.
        /// </summary>
        public static List<int> GetTragetsIDs(List<IBattleActor> targets)
        {
            List<int> ret = new List<int>();
            for (int i = 0; i < targets.Count; i++)
            {
                ret.Add(targets[i].BattleID);
            }
            return ret;
        }
        /// <summary>
        /// The bundle name is also used as the prefab name.
        /// </summary>
        public static GameObject InstantiateGO(string ABName)
        {
            return InstantiateGO(ABName, ABName);
        }

        /// <summary>
        /// Parenting through transform.parent keeps the world position, not the local one.
        /// </summary>
        public static GameObject InstantiateGO(string ABName, GameObject parent)
        {
            var go = InstantiateGO(ABName);
            go.transform.parent = parent.transform;
            return go;
        }
        public static GameObject InstantiateGO(string ABName, string prefabName)
        {
            // Loading is left to ResourceManager; the result is returned as it comes, so callers
            // that dereference it, such as the parenting overloads, need it to be non-null.
            var go = ResourceManager.Instance.GetPrefabGO(ABName, prefabName);
            return go;
        }
        public static GameObject InstantiateGO(string ABName, string prefabName, GameObject parent)
        {
            GameObject go = InstantiateGO(ABName, prefabName);
            go.transform.parent = parent.transform;
            return go;
        }
        /// <summary>
        /// Also clears the caller's variable, so later null checks see the object as gone even
        /// though Unity destroys it only at the end of the frame.
        /// </summary>
        public static void Destroy(ref GameObject go)
        {
            if (null != go)
            {
                UnityEngine.Object.Destroy(go);
                go = null;
            }
        }
        public static void Destroy(GameObject go)
        {
            if (null != go)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        /// <summary>
        /// Swaps the visible face mesh. For a root named "hero01(Clone)", the face group is the
        /// child "hero01", faceName is "hero01_face", and dazhao activates "hero01_face_dazhao". It
        /// returns the type of the face that was active before, so a caller can switch back later.
        /// </summary>
        public static RoleFaceType ChangeRoleFace(IBattleActor releaser, RoleFaceType face)
        {
            string orgName = releaser.gameobject.name.Replace("(Clone)", string.Empty);
            string faceName = orgName + "_face";
            string newFaceName = string.Empty;
            if (face == RoleFaceType.moren)
            {
                newFaceName = faceName;
            }
            else
            {
                newFaceName = faceName + "_" + face;
            }
            RoleFaceType originType = RoleFaceType.moren;
            string changeFaceName = orgName;
            // A missing child with the root's base name makes trans null, and the loop below then
            // throws.
            Transform trans = releaser.gameobject.transform.Find(changeFaceName);
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform childTrans = trans.GetChild(i);
                // Every active child whose name starts with faceName is turned off. Its suffix
                // after "_" is parsed as a RoleFaceType, and Enum.Parse throws if the suffix is
                // not a member name.
                if (childTrans.name.StartsWith(faceName) && childTrans.gameObject.activeInHierarchy)
                {
                    if (childTrans.name == faceName)
                    {
                        originType = RoleFaceType.moren;
                    }
                    else
                    {
                        string originTypeString = childTrans.name.Replace(faceName + "_", string.Empty);
                        originType = (RoleFaceType)Enum.Parse(typeof(RoleFaceType), originTypeString);
                    }
                    childTrans.gameObject.SetActive(false);
                }
                // This check runs after the deactivation above, so when the wanted face was
                // already active it is turned off and then back on in the same pass.
                if (childTrans.name == newFaceName)
                {
                    childTrans.gameObject.SetActive(true);
                }
            }
            return originType;
        }
        /// <summary>
        /// Flashes the target white when one hit takes more than 20 percent of its max HP or leaves
        /// it at zero or below. Losing 250 of 1000 gives 0.25, so it flashes. dontDie or a
        /// force-released skill skips the flash.
        /// </summary>
        public static void FlashWhiteRole(VOSkill voSkill, IBattleActor target, CaculateHurtResult result, bool dontDie)
        {
            if (voSkill.isForceRelease)
            {
                return;
            }
            if (!dontDie)
            {
                Fix64 lostPercent = Fix64.Abs(result.lostHp) / Fix64.Abs(target.VOBattleActor.hpMax);
                if ((float)lostPercent > 0.2f || target.VOBattleActor.hp <= Fix64.Zero)
                {
                    FlashWhite flashWhite = target.gameobject.GetComponent<FlashWhite>();
                    if (flashWhite != null)
                    {
                        // The old FlashWhite is removed right away before a new one is added, so
                        // the effect restarts and only one copy stays on the target.
                        UnityEngine.Object.DestroyImmediate(flashWhite);
                    }
                    target.gameobject.AddComponent<FlashWhite>();
                }
            }
        }

        /// <summary>
        /// Finds the camera at a fixed child path inside the current scene object and hands it to
        /// CameraAdopter. With no current scene it does nothing, but a scene without that path
        /// throws.
        /// </summary>
        public static void ChangeSenceCamera()
        {
            if (BattleSceneControl.instance.SceneGOCurre == null)
            {
                return;
            }
            Transform dztran = BattleSceneControl.instance.SceneGOCurre.transform.Find("c_h_wanglu_camera/Bone042/Camera001");
            Camera dzCamera = dztran.GetComponent<Camera>();
            CameraAdopter.AdoptCamera(dzCamera);
        }
        /// <summary>
        /// 完成某个协程里的分阶段动画
        /// </summary>
        /// <param name="enumerator"></param>
        public static void ForceCompleteEnumerator(List<IEnumerator> enumerators)
        {
            for (int i = 0; i < enumerators.Count; i++)
            {
                ForceCompleteEnumerator(enumerators[i]);
            }
        }

        /// <summary>
        /// Drains an iterator to its end in one call. It first finishes any nested iterator it is
        /// paused on, then steps the rest. Each yielded BattleWait is force-completed, and every
        /// yielded iterator is itself drained before the outer one moves on, so staged animations
        /// reach their final state in order.
        /// </summary>
        public static void ForceCompleteEnumerator(IEnumerator enumerator)
        {
            if (null == enumerator) { return; }
            ForceCompleteEnumerator(enumerator.Current as IEnumerator);//可能需要将子IEnumerator也完成
            while (enumerator.MoveNext())
            {
                if (enumerator.Current is IEnumerator)
                {
                    if (enumerator.Current is BattleWait)
                    {
                        (enumerator.Current as BattleWait).ForceComplete();
                    }
                    ForceCompleteEnumerator(enumerator.Current as IEnumerator);
                }
            }
        }

        /// <summary>
        /// moren is the face with no name suffix; every other value appears as "_" plus its name
        /// after the face prefix, as ChangeRoleFace parses it.
        /// </summary>
        public enum RoleFaceType
        {
            moren,
            dazhao
        }
    }
}
