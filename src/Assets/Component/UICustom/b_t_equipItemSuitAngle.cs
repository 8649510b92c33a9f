/*
 * Shows one equipment item in a slot. Assigning id looks the item up through the bag proxy. If the
 * item is equipment, the code sets the quality background, the icon, the rotation for its part,
 * the level text and the star row. Start redraws the slot and hides the selection highlight.
 * Selected only toggles the "b_selectImg" child.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.Game.Proxy.Bag;

namespace Assets.Component.UICustom
{
    internal class b_t_equipItemSuitAngle : MonoBehaviour
    {
        private int _id;
        /// <summary>
        /// Every assignment calls DoReset straight away, so the slot redraws even when the same id
        /// is assigned again.
        /// </summary>
        public int id
        {
            get { return _id; }
            set
            {
                _id = value;
                DoReset();
            }
        }

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                transform.Find("b_selectImg").gameObject.SetActive(value);
            }
        }

        private void Start()
        {
            DoReset();
            Selected = false;
        }

        public void DoReset()
        {
            // An id of 0, or an item that is not EquipmentInfo, returns without touching the
            // visuals, so whatever was drawn before stays.
            if(id == 0) return;
            EquipmentInfo info = Proxy<BagProxy>.Instance.GetItemInfo(id) as EquipmentInfo;
            if(info == null) return;
            Transform iconContainer = transform.Find("b_iconContainer");
            Image bg = iconContainer.Find("b_iconBg").GetComponent<Image>();
            GlobalFunction.ChangeSprite(bg, string.Format("ui_huoban_fabao_button_suipian0{0}", info.cfg.Quaily));
            GlobalFunction.ChangeRawImage(transform.Find("mask/b_icon").GetComponent<YYRawImage>(), string.Format("item/{0}", info.cfg.Icon));
            // Each part number turns the container by 60 degrees: part 1 gives -60, part 2 gives 0
            // and part 3 gives 60.
            iconContainer.localEulerAngles = new Vector3(0, 0, -60 + (info.cfg.Part - 1) * 60);
            transform.Find("level/b_levelTxt").GetComponent<TextMeshProUGUI>().text = info.Level.ToString();
            SetStar(info.cfg.Star);
        }

        /// <summary>
        /// Needs at least six children under "star/grid". The first num stars show normally and the
        /// rest turn gray; num 4 leaves stars 0-3 normal and grays 4-5.
        /// </summary>
        private void SetStar(int num)
        {
            Transform starContainer = transform.Find("star/grid");
            for (int i = 0; i < 6; i++)
            {
                Image star = starContainer.GetChild(i).GetComponent<Image>();
                if(i >= num)
                {
                    GlobalFunction.SetImgToGray(star);
                }
                else
                {
                    GlobalFunction.SetImgGrayToNormal(star);
                }
            }
        }
    }
}
