/*
 * Drives the battle overlay: floating numbers, skill effect labels, speech bubbles, and per-actor
 * health bars with buff icons. OnRefreshPanel must run first, because it builds the PoolManager
 * groups and dictionaries that every other method reads. Numbers, effects and bubbles are spawned
 * from pools and despawned either after a delay given in milliseconds or by id. Health bars are
 * instantiated per actor in ShowBloodbars, keyed by battle id, and refreshed by UpdateBloodbars.
 * ClearFontBloods, ClearBloodbars and OnDestroy release these objects; ClearBloodbars also drops
 * the buff icon pool, so the next ShowBloodbars builds a new one.
 */
using System;
using System.Collections.Generic;
using Battle;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 战斗血条界面
/// </summary>
class ui_battleblood : BaseUIPanel
{
    /// <summary>
    /// Crit number prefab seen through IBloodFont. The explicit transform and GetComponent members
    /// forward to the component's own, so pooled instances can be laid out through the interface
    /// alone.
    /// </summary>
    public class fontblood3 : MonoBehaviour, IBloodFont {
        public UnityEngine.UI.Text b_font_left;
        public UnityEngine.UI.Text b_font_right;
        #region IBloodFont implementation
        public Text left
        {
            get
            {
                return this.b_font_left;
            }
        }
        public Text right
        {
            get
            {
                return this.b_font_right;
            }
        }
        Transform IBloodFont.transform
        {
            get
            {
                return this.transform;
            }
        }
        T IBloodFont.GetComponent<T>() {
            return this.GetComponent<T>();
        }
        #endregion
    }
    /// <summary>
    /// Same shape as fontblood3; GetBloodFont picks it for negative non-crit values.
    /// </summary>
    public class fontblood2 : MonoBehaviour, IBloodFont {
        public UnityEngine.UI.Text b_font_left;
        public UnityEngine.UI.Text b_font_right;
        #region IBloodFont implementation
        public Text left
        {
            get
            {
                return this.b_font_left;
            }
        }
        public Text right
        {
            get
            {
                return this.b_font_right;
            }
        }
        Transform IBloodFont.transform
        {
            get
            {
                return this.transform;
            }
        }
        T IBloodFont.GetComponent<T>() {
            return this.GetComponent<T>();
        }
        #endregion
        
    }
    /// <summary>
    /// Same shape again; GetBloodFont picks it for zero and positive non-crit values.
    /// </summary>
    public class fontblood1 : MonoBehaviour, IBloodFont {
        public UnityEngine.UI.Text b_font_left;
        public UnityEngine.UI.Text b_font_right;
        #region IBloodFont implementation
        public Text left
        {
            get
            {
                return this.b_font_left;
            }
        }
        public Text right
        {
            get
            {
                return this.b_font_right;
            }
        }
        Transform IBloodFont.transform
        {
            get
            {
                return this.transform;
            }
        }
        T IBloodFont.GetComponent<T>() {
            return this.GetComponent<T>();
        }
        #endregion
    }
    /// <summary>
    /// Left-side health bar: the fillAmount of b_scrollface carries the hp ratio, and buff icons
    /// are spawned as children of b_buff.
    /// </summary>
    public class bloodbar_left : MonoBehaviour, IBloodbar {
        public UnityEngine.UI.Image b_scrollface;
        public TMPro.TextMeshProUGUI b_level;
        public UnityEngine.UI.GridLayoutGroup b_buff;
        public UnityEngine.UI.Button b_hotArea;
        #region IBloodbar implementation
        public UnityEngine.UI.Image face
        {
            get
            {
                return this.b_scrollface;
            }
        }
        public TextMeshProUGUI level
        {
            get
            {
                return this.b_level;
            }
        }
        public GameObject buffGO
        {
            get
            {
                // UpdateBloodbars parents spawned buff icons to this grid's GameObject, and
                // teardown detaches them from it.
                return this.b_buff.gameObject;
            }
        }
        GameObject IBloodbar.gameObject
        {
            get
            {
                return this.gameObject;
            }
        }
        Transform IBloodbar.transform
        {
            get
            {
                return this.transform;
            }
        }
        public Vector3 localPosition
        {
            get
            {
                // The RectTransform is looked up again on every get and set.
                return this.GetComponent<RectTransform>().localPosition;
            }
            set
            {
                this.GetComponent<UnityEngine.RectTransform>().localPosition = value;
            }
        }
        /// <summary>
        /// UpdateBloodbars sets this on each visible refresh; until then it is null, and a click
        /// passes null to ui_buff_tips.
        /// </summary>
        public bloodbar_info info { get; set; }

        public void Init()
        {
            // GetNewBloodBar calls this once, right after instantiating, to bind the hot-area
            // click.
            Utility.SetButtonEvent(this.b_hotArea, OnBuffIconClicked);
        }

        private void OnBuffIconClicked()
        {
            // Opens the buff tips with the info most recently stored by UpdateBloodbars.
            ui_buff_tips.OpenPanel(null, info);
        }

        #endregion
    }
    /// <summary>
    /// Right-side counterpart of bloodbar_left, which also exposes its hot-area button.
    /// </summary>
    public class bloodbar_right : MonoBehaviour, IBloodbar {
        public UnityEngine.UI.Image b_scrollface;
        public TMPro.TextMeshProUGUI b_level;
        public UnityEngine.UI.GridLayoutGroup b_buff;
        public UnityEngine.UI.Button b_hotArea;
        #region IBloodbar implementation
        public UnityEngine.UI.Image face
        {
            get
            {
                return this.b_scrollface;
            }
        }
        public Button hotArea
        {
            get
            {
                return this.b_hotArea;
            }
        }
        public TextMeshProUGUI level
        {
            get
            {
                return this.b_level;
            }
        }
        public GameObject buffGO
        {
            get
            {
                return this.b_buff.gameObject;
            }
        }
        GameObject IBloodbar.gameObject
        {
            get
            {
                return this.gameObject;
            }
        }
        Transform IBloodbar.transform
        {
            get
            {
                return this.transform;
            }
        }
        public Vector3 localPosition
        {
            get
            {
                return this.GetComponent<RectTransform>().localPosition;
            }
            set
            {
                this.GetComponent<UnityEngine.RectTransform>().localPosition = value;
            }
        }
        public bloodbar_info info
        {
            get;
            set;
        }

        public void Init () {
            Utility.SetButtonEvent(this.b_hotArea, OnBuffIconClicked);
        }

        private void OnBuffIconClicked()
        {
            ui_buff_tips.OpenPanel(null, info);
        }

        #endregion
    }
    /// <summary>
    /// Speech bubble prefab: b_handler is flipped for right-side speakers, and b_bg is resized to
    /// fit b_skillText.
    /// </summary>
    public class skilltalk : MonoBehaviour {
        public Transform b_handler;
        public UnityEngine.UI.Image b_bg;
        public UnityEngine.UI.Image b_bar;
        public TextMeshProUGUI b_skillText;

    }

    // bufficon
    public class bufficon : MonoBehaviour {
        /// <summary>
        /// Remaining turns; left blank when above 99 and on the overflow slot.
        /// </summary>
        public TMPro.TextMeshProUGUI b_turn;
    }

    // dikang
    public class dikang : MonoBehaviour {
        
    }
    
    // mianyi
    public class mianyi : MonoBehaviour {
        
    }
    
    // miss
    public class miss : MonoBehaviour {
        
    }
    
    // wufafuhuo
    public class wufafuhuo : MonoBehaviour {
        
    }
    
    // xishou
    public class xishou : MonoBehaviour {
        
    }

    // blood info
    public interface IBloodbar {

        // blood face
        UnityEngine.UI.Image face { get; }
        // level
        TextMeshProUGUI level { get; }
        // buff go
        GameObject buffGO { get; }
        // game object
        GameObject gameObject { get; }
        // transform
        Transform transform { get; }
        // local position
        Vector3 localPosition { get; set; }
        // bloodbar_info
        bloodbar_info info { get; set; }
        // init
        void Init();
    }

    // blood value text
    private interface IBloodFont {

        // left
        Text left { get; }
        // right
        Text right { get; }
        // transform
        Transform transform { get; }
        // get component
        T GetComponent<T>();
    }

    ////// members

    // offset right y
    const float offsetRightY = 2.2f;

    // blood value font (crit)
    fontblood3 b_t_fontblood3;
    // blood value font (-)
    fontblood2 b_t_fontblood2;
    // blood value font (+)
    fontblood1 b_t_fontblood1;

    // left blood bar prefab
    bloodbar_left b_t_bloodbar_left;
    // right blood bar prefab
    bloodbar_right b_t_bloodbar_right;

    // buff icon prefab
    bufficon b_t_bufficon;

    // skill effect prefabs
    dikang b_t_dikang;
    mianyi b_t_mianyi;
    miss b_t_miss;
    wufafuhuo b_t_wufafuhuo;
    xishou b_t_xishou;

    // skill talk prefab
    skilltalk b_t_skilltalk;

    // internal blood value font (crit) pool group
    PoolManager.PoolGroup fontPoolGroup3 = null;
    // internal blood value font (crit) pool
    PoolManager.PrefabPool fontPool3 = null;
    // internal blood value font (-) pool group
    PoolManager.PoolGroup fontPoolGroup2 = null;
    // internal blood value font (-) pool
    PoolManager.PrefabPool fontPool2 = null;
    // internal blood value font (+) pool group
    PoolManager.PoolGroup fontPoolGroup1 = null;
    // internal blood value font (+) pool
    PoolManager.PrefabPool fontPool1 = null;

    // buff icon pool group
    PoolManager.PoolGroup bufficonGroup = null;
    // buff icon pool
    PoolManager.PrefabPool bufficonPool = null;

    // skill effect pool group dict
    Dictionary<SkillUIEffect, PoolManager.PoolGroup> skillEffectGroupDic = null;
    // skill effect pool dict
    Dictionary<SkillUIEffect, PoolManager.PrefabPool> skillEffectPoolsDic = null;

    // skill talk pool group
    PoolManager.PoolGroup skillTalkGroup = null;
    // skill talk pool
    PoolManager.PrefabPool skillTalkPool = null;

    // battle id - blood bar
    Dictionary<int, IBloodbar> bloodbars = null;
    // skilltalk dict
    Dictionary<int, Transform> skillTalkDic = null;
    // battle id - buffidx - bufficon
    static Dictionary<int, Dictionary<int, bufficon>> buffIconDic = null;

    ////// public

    // 显示特殊效果
    public void ShowSpecialEffect(Vector3 pos, SkillUIEffect effect)
    {
        // Pools exist only for the four effects OnRefreshPanel registers (CantReborn, Miss,
        // Resist, Shell); any other effect makes the dictionary lookup in GetEffect throw
        // KeyNotFoundException. The lifetime is fixed here at 2000 ms.
        Transform t = GetEffect (effect, 2000);
        ((RectTransform)t.GetComponent<RectTransform> ()).localPosition = pos;
    }

    // 获取特效
    private Transform GetEffect(SkillUIEffect effect, int duration)
    {
        var pg = skillEffectGroupDic [effect];
        // Parented to this panel, so the position set by the caller is local to it.
        var c = pg.Spawn (GetSkillEffectPrefab (effect), gameObject.transform);
        // The despawn is scheduled at spawn time; duration is in milliseconds, so 2000 becomes 2
        // seconds.
        pg.Despawn (c, duration * 0.001f);
        return c;
    }

    // 显示气泡
    public void ShowSkillTalk(string txt, Vector3 pos, BattleSideType side, int id) {
        Transform go = GetSkillTalk (side);
        var b = go.GetComponent<skilltalk> ();
        b.b_skillText.SetText(txt);
        // X scale -1 mirrors the bubble for right-side speakers; left-side speakers keep 1.
        b.b_handler.transform.localScale = new Vector3 ((float)(side == BattleSideType.Right ? -1 : 1), 1f, 1f);
        // The text takes the same scale as the handler.
        b.b_skillText.transform.localScale = b.b_handler.transform.localScale;
        // Width starts at 0; UpdateSkillTalkPos widens it once the text has a measured width.
        b.b_bg.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 0f);
        ((Transform)go.transform).localPosition = pos;
        // Keyed by id so UpdateSkillTalkPos and RemoveSkillTalk can find it; a repeat id replaces
        // the stored transform.
        skillTalkDic [id] = b.transform;
    }

    // 更新气泡的位置
    public void UpdateSkillTalkPos(int id, Vector3 pos) {
        const float offsetX = 40f;
        // Uses the indexer, so an id never passed to ShowSkillTalk, or already removed, throws
        // KeyNotFoundException.
        var b = skillTalkDic [id].GetComponent<skilltalk> ();
        // Pads the text width by 40: text 120 wide gives a background 160 wide.
        float realWidth = b.b_skillText.rectTransform.rect.width + offsetX;
        b.b_bg.rectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, realWidth);
        skillTalkDic [id].localPosition = pos;
    }

    // 移除气泡
    public void RemoveSkillTalk(int id) {
        // Unknown ids return early, so a second removal of the same id has no effect.
        if (!skillTalkDic.ContainsKey (id)) {
            return;
        }
        skillTalkGroup.Despawn (skillTalkDic [id]);
        skillTalkDic.Remove (id);
    }

    // 获取气泡
    private Transform GetSkillTalk(BattleSideType side) {
        // Bubbles come from the SkillTalk pool and are parented under this panel.
        return skillTalkGroup.Spawn (b_t_skilltalk.transform, gameObject.transform);
    }

    // 显示浮动血量
    public void ShowFontBlood(int value, Vector3 pos, int duration, bool isCrit) {
        // get a font_blood and layout
        var fontBlood = GetBloodFont (value, isCrit);
        // The despawn below uses GetBloodFontPG, which repeats GetBloodFont's branch choice so the
        // instance returns to the group that spawned it; the two methods must change together.
        LayoutFonts (fontBlood, value, pos, duration);
        // delay to despawn
        GetBloodFontPG (value, isCrit).Despawn (fontBlood.transform, duration  * 0.001f);
    }

    // 根据情况获取预制
    private IBloodFont GetBloodFont(int value, bool isCrit) {
        // Crit takes priority over sign: a crit of -50 uses fontblood3, a non-crit -50 uses
        // fontblood2, and 0 or any positive non-crit value uses fontblood1.
        if (isCrit) {
            return fontPoolGroup3.Spawn (b_t_fontblood3.transform, gameObject.transform).GetComponent<fontblood3>();
        } else if (value < 0) {
            return fontPoolGroup2.Spawn (b_t_fontblood2.transform, gameObject.transform).GetComponent<fontblood2>();
        } else {
            return fontPoolGroup1.Spawn (b_t_fontblood1.transform, gameObject.transform).GetComponent<fontblood1>();
        }
    }

    // 根据情况获取对应的PoolGroup
    private PoolManager.PoolGroup GetBloodFontPG(int value, bool isCrit) {
        if (isCrit) {
            return fontPoolGroup3;
        } else if (value < 0) {
            return fontPoolGroup2;
        } else {
            return fontPoolGroup1;
        }
    }

    // 排版浮动血量
    private void LayoutFonts(IBloodFont fb, int value, Vector3 pos, int duration) {
        // Three or more digits are split: the first digit goes left and the rest right. 250 gives
        // "+2" and "50"; -250 gives "2" and "50", with no minus sign at this size. Math.Abs throws
        // OverflowException for int.MinValue.
        if (Math.Abs (value) >= 100) {
            string absNum = Math.Abs (value).ToString ();
            string top = absNum.Substring (0, 1);
            if (value > 0) {
                top = "+" + top;
            }
            var bottom = absNum.Substring (1, absNum.Length - 1);
            fb.left.text = top;
            fb.right.text = bottom;
        } else {
            // Below 100, all digits go on the right, and left is emptied so a reused pooled
            // instance shows no old digit. -42 keeps its own minus, 42 becomes "+42", and 0 stays
            // "0".
            fb.left.text = string.Empty;
            fb.right.text = value.ToString ();
            if (value > 0) {
                fb.right.text = "+" + value.ToString ();
            }
        }
        // Centers the pair on pos. With left width 20, right width 40 and left x scale 1.5, center
        // is 30, so the left text sits at x -30 and the right at x 20*1.5-30 = 0.
        float center = (fb.left.preferredWidth + fb.right.preferredWidth) * 0.5f;
        float right = fb.left.preferredWidth * fb.left.rectTransform.localScale.x - center;
        // The right part is lowered by offsetRightY (2.2).
        Vector3 rightLP = new Vector3 (right, -offsetRightY, 0);
        Vector3 downLP = new Vector3 (-center, 0f, 0f);
        fb.right.rectTransform.localPosition = rightLP;
        fb.left.rectTransform.localPosition = downLP;
        fb.GetComponent<RectTransform>().localPosition = pos;
    }

    ////// interface

    // 打开界面
    public override void OnRefreshPanel(object obj)
    {
        // init blood value font (crit) pool
        fontPoolGroup3 = PoolManager.PoolManager.groups.Create("fontblood3");
        // Groups here are created unconditionally, and every other method reads these fields, so
        // OnRefreshPanel has to run once before anything else is called.
        fontPool3 = new PoolManager.PrefabPool();
        fontPool3.prefab = b_t_fontblood3.transform;
        fontPoolGroup3.CreatePool(fontPool3);
        fontPool3.logMessages = false;

        // init blood value font (-) pool
        fontPoolGroup2 = PoolManager.PoolManager.groups.Create("fontblood2");
        fontPool2 = new PoolManager.PrefabPool();
        fontPool2.prefab = b_t_fontblood2.transform;
        fontPoolGroup2.CreatePool(fontPool2);
        fontPool2.logMessages = false;

        // init blood value font (+) pool
        fontPoolGroup1 = PoolManager.PoolManager.groups.Create("fontblood1");
        fontPool1 = new PoolManager.PrefabPool();
        fontPool1.prefab = b_t_fontblood1.transform;
        fontPoolGroup1.CreatePool(fontPool1);
        fontPool1.logMessages = false;

        // init every skill effects pool
        skillEffectGroupDic = new Dictionary<Battle.SkillUIEffect, PoolManager.PoolGroup>();
        skillEffectPoolsDic = new Dictionary<Battle.SkillUIEffect, PoolManager.PrefabPool>();
        CreateSkillEffectPool (SkillUIEffect.CantReborn);
        CreateSkillEffectPool (SkillUIEffect.Miss);
        CreateSkillEffectPool (SkillUIEffect.Resist);
        CreateSkillEffectPool (SkillUIEffect.Shell);

        // init buff icon pool group
        CreateBuffIconPool ();

        // Starts empty and is filled by ShowBloodbars; ClearBloodbars empties it but keeps the
        // instance.
        bloodbars = new Dictionary<int, IBloodbar>();

        // init skill talk group 
        skillTalkGroup = PoolManager.PoolManager.groups.Create("SkillTalk");
        skillTalkPool = new PoolManager.PrefabPool();
        skillTalkPool.prefab = b_t_skilltalk.transform;
        skillTalkGroup.CreatePool(skillTalkPool);
        skillTalkPool.logMessages = false;

        // Emptied by ClearBloodbars and set to null only by OnDestroy.
        skillTalkDic = new Dictionary<int, Transform> ();
    }

    // create skill effect pool
    private void CreateSkillEffectPool(Battle.SkillUIEffect effect) {
        skillEffectPoolsDic [effect] = new PoolManager.PrefabPool ();
        skillEffectPoolsDic [effect].prefab = GetSkillEffectPrefab (effect);
        skillEffectPoolsDic [effect].logMessages = false;
        // The group is named after the enum value, e.g. "Miss", and fed by the prefab
        // GetSkillEffectPrefab maps to it.
        skillEffectGroupDic [effect] = PoolManager.PoolManager.groups.Create (effect.ToString ());
        skillEffectGroupDic [effect].CreatePool (skillEffectPoolsDic [effect]);
    }

    // get skill effect prefab
    private Transform GetSkillEffectPrefab(Battle.SkillUIEffect effect) {
        switch (effect) {
            case SkillUIEffect.Resist:
                return b_t_dikang.transform;
            case SkillUIEffect.Shell:
                return b_t_xishou.transform;
            case SkillUIEffect.Miss:
                return b_t_miss.transform;
            case SkillUIEffect.CantReborn:
                return b_t_wufafuhuo.transform;
            default:
                return null;
        }
    }

    // create buff icon pool
    private void CreateBuffIconPool() {
        // The null guard lets both OnRefreshPanel and ShowBloodbars call this; after
        // ClearBloodbars nulls the group, the next call builds a fresh pool.
        if (bufficonGroup != null) {
            return;
        }
        bufficonGroup = PoolManager.PoolManager.groups.Create("bufficon");
        bufficonPool = new PoolManager.PrefabPool();
        bufficonPool.prefab = b_t_bufficon.transform;
        bufficonGroup.CreatePool<Transform>(bufficonPool);
        bufficonPool.logMessages = false;
        // buffIconDic is static, so every instance of this panel shares it; it is replaced here
        // whenever the group is rebuilt.
        buffIconDic = new Dictionary<int, Dictionary<int, ui_battleblood.bufficon>> ();
    }

    // update blood bars
    public void UpdateBloodbars(bloodbar_info[] infos) {
        // infos may only carry battle ids that ShowBloodbars registered. Bosses never get a bar,
        // so a boss id makes the lookup below throw KeyNotFoundException.
        for (int i = 0; i < infos.Length; ++i) { 
            bloodbar_info info = infos [i]; 
            IBloodbar bb = bloodbars [info.battleId];
            // Hidden bars skip all other updates, so their buff icons stay as they were.
            if (info.isHidden) {
                bb.gameObject.SetActive (false);
            } else {
                bb.gameObject.SetActive (true);
                // face value
                float value = info.hpNow * 1f / info.hpMax;
                // Multiplying by 1f makes the ratio floating-point: 30 of 120 hp gives 0.25 rather
                // than integer 0.
                bb.face.fillAmount = value;
                // pos
                bb.localPosition = info.pos;
                // level
                bb.level.text = info.level.ToString ();
                // 存储标题栏信息
                bb.info = info;
                // A null buff list leaves existing icons untouched. An empty list clears them all,
                // because no key survives the membership check below.
                if (info.buff_infos == null) {
                    continue;
                }
                // Sorts the caller's list in place by ascending buffId, so both icon order and the
                // six-slot cut follow buffId.
                info.buff_infos.Sort (SortBuffIcon);
                Dictionary<int, bufficon> buffIconDictionary;
                // Each battle id has its own icon dictionary keyed by buffId, so icons are reused
                // across updates instead of being respawned.
                buffIconDic.TryGetValue(info.battleId, out buffIconDictionary);
                if (buffIconDictionary == null) {
                    buffIconDictionary = new Dictionary<int, bufficon>();
                    buffIconDic [info.battleId] = buffIconDictionary;
                }
                // With more than six buffs, slots 0 to 4 show real icons and slot 5 shows the
                // overflow icon; eight buffs therefore show five icons plus the marker.
                bool sizeover = info.buff_infos.Count > 6;
                for (int j = 0; j < info.buff_infos.Count; ++j){
                    bufficon bi;
                    var bbi = info.buff_infos [j];
                    buffIconDictionary.TryGetValue (bbi.buffId, out bi);
                    if (bi == null) {
                        // New icons spawn under the bar's buff grid, whose GridLayoutGroup
                        // positions them.
                        bi = bufficonGroup.Spawn (b_t_bufficon.transform, bb.buffGO.transform).GetComponent<bufficon>();
                        buffIconDictionary [bbi.buffId] = bi;
                    }
                    bi.gameObject.SetActive (true);
                    var rw = bi.GetComponent<YYRawImage> ();
                    // The overflow marker reuses the icon keyed by the sixth buff's id and ends
                    // the loop, so later buffs get no icon.
                    if (sizeover && j == 5) {
                        bi.b_turn.text = string.Empty;
                        GlobalFunction.ChangeRawImage(rw , string.Format("buff/icon_buff_more.png", bbi.icon), false, true);
                        break;
                    }
                    // Turn counts above 99 show blank; 5 shows "5".
                    bi.b_turn.text = bbi.turns > 99 ? string.Empty : bbi.turns.ToString ();
                    GlobalFunction.ChangeRawImage(rw , string.Format("buff/{0}.png", bbi.icon), false, true);
                }

                List<int> idxToDestroy = new List<int> ();
                // GetRange copies the first six entries, the same slots the loop above filled.
                var shownBuffs = sizeover ? info.buff_infos.GetRange (0, 6) : info.buff_infos;

                foreach (var kp in buffIconDictionary) {
                    // This test uses only the shown slots, so icons for buffs past the sixth slot
                    // are removed.
                    if (!IsInBuffDic (shownBuffs, kp.Key)) {
                        idxToDestroy.Add (kp.Key);
                    }
                }
                // Removal waits until the foreach has finished, because changing a Dictionary
                // while enumerating it makes the enumerator throw InvalidOperationException.
                for (int i2 = 0; i2 < idxToDestroy.Count; ++i2) {
                    var bi = buffIconDictionary [idxToDestroy [i2]];
                    // The icon goes back to the pool and is deactivated before its key is dropped.
                    bufficonGroup.Despawn (bi.gameObject.transform);
                    bi.gameObject.SetActive (false);
                    buffIconDictionary.Remove (idxToDestroy [i2]);
                }
            }
        }
    }

    // contains buff by id
    private bool IsInBuffDic(List<bloodbar_buff_info> buff_infos, int buffId) {
        // Linear scan; the lists passed here hold at most six entries after the cut.
        for (int i2 = 0; i2 < buff_infos.Count; ++i2) { 
            if(buff_infos [i2].buffId == buffId) {
                return true;
            }
        }
        return false;
    }


    // sort buff icon
    private int SortBuffIcon(bloodbar_buff_info buffInfo1, bloodbar_buff_info buffInfo2) {
        // Orders by ascending buffId; equal ids compare as 0.
        if(buffInfo1.buffId == buffInfo2.buffId) {
            return 0;
        }
        return buffInfo1.buffId > buffInfo2.buffId ? 1 : -1;
    }

    // show blood bars
    public void ShowBloodbars(List<IBattleActor> battleActors) {
        for (int a = 0; a < battleActors.Count; ++a) { 
            // Boss actors get no bar, so their ids never appear in bloodbars.
            if (battleActors [a].VOBattleActor.battleActorInfo.monsterType == Battle.BattleMonsterType.Boss) {
                continue;
            }
            IBloodbar bb = GetNewBloodBar (battleActors [a].VOBattleActor.side);
            // Dictionary.Add throws ArgumentException if a battle id already has a bar, so
            // ClearBloodbars must run before the same actors are shown again.
            bloodbars.Add (battleActors [a].BattleID, bb);
        }
        // Recreates the buff icon pool if ClearBloodbars dropped it.
        CreateBuffIconPool ();
    }

    // get new blood bar
    private IBloodbar GetNewBloodBar(BattleSideType side) {
        IBloodbar bb;
        if (side == BattleSideType.Left) {
            // Bars are instantiated rather than pooled; ClearBloodbars or OnDestroy destroys them.
            bb = GameObject.Instantiate<bloodbar_left> (b_t_bloodbar_left);
        } else {
            bb = GameObject.Instantiate<bloodbar_right> (b_t_bloodbar_right);
        }
        bb.Init ();
        // Passing false keeps the prefab's local layout rather than its world position.
        bb.transform.SetParent (gameObject.transform, false);
        // 放在0的位置血条不会被遮挡
        bb.transform.SetSiblingIndex (0);
        return bb;
    }

    // destroy
    public override void OnDestroy()
    {
        base.OnDestroy();

        // destroy bloodbars
        if (bloodbars != null) {
            // Buff icons are pooled children of buffGO. Detaching them first keeps them out of the
            // bar's destruction, before the icon group itself is destroyed below.
            foreach (var entry in bloodbars) {
                // restore buff icons
                entry.Value.buffGO.transform.DetachChildren();
                // destroy bar
                GameObject.Destroy(entry.Value.gameObject);
            }
            bloodbars.Clear();
            bloodbars = null;
        }

        // destroy blood value font 3 pool group
        if (fontPoolGroup3 != null) {
            fontPoolGroup3.Destroy ();
            fontPoolGroup3 = null;
        }
        // destroy blood value font 2 pool group
        if (fontPoolGroup2 != null) {
            fontPoolGroup2.Destroy ();
            fontPoolGroup2 = null;
        }
        // destroy blood value font 1 pool group
        if (fontPoolGroup1 != null) {
            fontPoolGroup1.Destroy ();
            fontPoolGroup1 = null;
        }

        // destroy buff icon pool group
        if (bufficonGroup != null) {
            bufficonGroup.Destroy ();
            bufficonGroup = null;
            // buffIconDic is cleared only together with its group, matching how CreateBuffIconPool
            // creates both.
            buffIconDic.Clear ();
            buffIconDic = null;
        }

        // destory skill effects pool groups
        if (skillEffectGroupDic != null) {
            foreach(var entry in skillEffectGroupDic) {
                entry.Value.Destroy();
            }
            skillEffectGroupDic.Clear ();
            skillEffectGroupDic = null;
        }

        // destory skill talk group
        if (skillTalkGroup != null) {
            skillTalkGroup.Destroy ();
            skillTalkGroup = null;
            skillTalkDic.Clear ();
            skillTalkDic = null;
        }
    }

    // clear font bloods
    public void ClearFontBloods() {
        // Returns every floating number and effect label at once, ahead of their scheduled
        // despawns. OnRefreshPanel must have run first, because these fields start null.
        this.fontPoolGroup2.DespawnAll ();
        this.fontPoolGroup1.DespawnAll ();
        this.fontPoolGroup3.DespawnAll ();
        foreach (var entry in skillEffectGroupDic) {
            entry.Value.DespawnAll ();
        }
    }

    // clear bloodbars
    public void ClearBloodbars() {
        // A null icon group means the bars were already cleared or never shown, so a repeat call
        // does nothing.
        if (bufficonGroup == null) {
            return;
        }

        this.skillTalkGroup.DespawnAll ();
        this.skillTalkDic.Clear ();

        this.bufficonGroup.DespawnAll ();

        // Destroying the group makes the next ShowBloodbars rebuild it through CreateBuffIconPool.
        this.bufficonGroup.Destroy ();
        this.bufficonGroup = null;
        buffIconDic.Clear ();
        buffIconDic = null;

        // The icons were despawned above; each is detached before its bar is destroyed.
        foreach (var entry in bloodbars) {
            // restore buff icons
            entry.Value.buffGO.transform.DetachChildren();
            // destroy bar
            GameObject.Destroy(entry.Value.gameObject);
        }
        // The dictionary is kept, so ShowBloodbars can add new bars without another
        // OnRefreshPanel.
        bloodbars.Clear();
    }
}

// blood bar info
public class bloodbar_info
{
    /// <summary>
    /// Key into bloodbars and buffIconDic; it must match a battle id registered by ShowBloodbars.
    /// </summary>
    public int battleId;
    /// <summary>
    /// Local position of the bar under this panel.
    /// </summary>
    public Vector3 pos;
    /// <summary>
    /// hpNow divided by hpMax gives the bar's fill ratio.
    /// </summary>
    public int hpMax;
    public int hpNow;
    public int level;
    public bool isHidden;
    /// <summary>
    /// UpdateBloodbars sorts this list in place; null leaves the icons as they were.
    /// </summary>
    public List<bloodbar_buff_info> buff_infos;
    public string name;
    public List<int> skills;
}

// blood bar buff info
public class bloodbar_buff_info
{
    /// <summary>
    /// Texture name without extension, loaded as buff/&lt;icon&gt;.png.
    /// </summary>
    public string icon;
    /// <summary>
    /// Values above 99 show no turn count.
    /// </summary>
    public int turns;
    /// <summary>
    /// Keys the icon within its bar and sets display order.
    /// </summary>
    public int buffId;
    public int buffCfgId;
}
