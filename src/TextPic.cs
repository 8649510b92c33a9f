/*
 * A Text that rewrites its own markup before drawing. GetOutputText turns each <a
 * href=name>label</a> into a blue label and records the vertex range of that label.
 * UpdateQuadImage runs on every SetVerticesDirty; it finds quad tags and readies one pooled child
 * Image per tag. OnPopulateMesh draws the rewritten text, moves each Image over its quad,
 * collapses the quad's vertices, and measures a clickable rectangle for each link. OnPointerClick
 * tests those rectangles and fires onHrefClick with the link name. All vertex math assumes four
 * vertices per character of the rewritten string.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class TextPic : Text, IPointerClickHandler
{
    public static readonly Regex ColorReg = new Regex("<color=([^>\\n\\s]+)>(.*?)(</color>)", RegexOptions.Singleline);
    /// <summary>
    /// Captures the icon name, size and width of a quad tag; only name and size are read.
    /// </summary>
    private static readonly Regex s_Regex = new Regex(@"<quad name=(.+?) size=(\d*\.?\d+%?) width=(\d*\.?\d+%?) />", RegexOptions.Singleline);

    /// <summary>
    /// Called from OnPopulateMesh each time icon positions are set.
    /// </summary>
    public System.Action mAction = null;
    /// <summary>
    /// Text after link rewriting. The mesh is built from this, while m_Text keeps the raw markup.
    /// </summary>
    private string m_OutputText;
    private bool isChange;

    /// <summary>  
    /// 图片池  
    /// </summary>  
    private readonly List<Image> m_ImagesPool = new List<Image>();

    /// <summary>  
    /// 用于记录需要显示的图片的位置  
    /// </summary>  
    private readonly List<int> m_ImagesVertexIndex = new List<int>();

    /// <summary>
    /// True while icons still need placing. It is set when the rewritten text changes and cleared
    /// once OnPopulateMesh places them.
    /// </summary>
    private bool isLoadImage = true;

    /// <summary>
    /// Shared by all instances; GetOutputText clears it before each use.
    /// </summary>
    private static readonly System.Text.StringBuilder s_TextBuilder = new System.Text.StringBuilder();
    [Serializable]
    public class HrefClickEvent : UnityEvent<string> { }

    [SerializeField]
    private HrefClickEvent m_OnHrefClick = new HrefClickEvent();
    private readonly List<HrefInfo> m_HrefInfos = new List<HrefInfo>();
    private static readonly Regex s_HrefRegex = new Regex(@"<a href=([^>\n\s]+)>(.*?)(</a>)", RegexOptions.Singleline);

    private string _atlasName = "ui_common_atlas";

    public override void SetVerticesDirty()
    {
        base.SetVerticesDirty();
        // Runs after the base call so the rewritten text and icon list are ready for the mesh
        // rebuild that the base call requests.
        UpdateQuadImage();
    }

    public void SetAtlasName(string str)
    {
        _atlasName = str;
    }

    protected void UpdateQuadImage()
    {
        // Empty text has no links or icons, so every pooled Image is hidden.
        if (this.m_Text == null || this.m_Text.Length == 0)
        {
            this.m_OutputText = this.m_Text;
            m_HrefInfos.Clear();
            this.m_ImagesVertexIndex.Clear();
            for (int i = 0; i < this.m_ImagesPool.Count; i++)
            {
                if (this.m_ImagesPool[i])
                {
                    this.m_ImagesPool[i].enabled = false;
                }
            }
            return;
        }

        {
            string sOutputText = GetOutputText();
            // Records whether the processed text changed since the last update.
            isChange = m_OutputText != sOutputText;
            this.m_OutputText = sOutputText;

            // Icons are laid out again whenever the processed text changes.
            if (isChange) isLoadImage = true;
            // With unchanged text and icons already placed, the existing index list is kept.
            if (!isLoadImage) return;

            this.m_ImagesVertexIndex.Clear();

            MatchCollection mc = s_Regex.Matches(m_OutputText);
            for (int i = 0; i < mc.Count; i++)
            {
                Match match = mc[i];
                int index = match.Index;

                // Index of the last of the four vertices of the tag's first character: a tag at
                // character 10 gives 43.
                int endIndex = index * 4 + 3;
                this.m_ImagesVertexIndex.Add(endIndex);

                #region pool image
                // Drops Images that were destroyed; an empty pool is refilled from active child
                // Images.
                this.m_ImagesPool.RemoveAll(image => { return image == null; });
                if (this.m_ImagesPool.Count == 0)
                {
                    base.GetComponentsInChildren(false, this.m_ImagesPool);
                }

                // Tags map to Images in order, so a new Image is created only when tags outnumber
                // pooled Images.
                if (this.m_ImagesVertexIndex.Count > this.m_ImagesPool.Count)
                {
                    GameObject sp = DefaultControls.CreateImage(new DefaultControls.Resources());
                    sp.layer = base.gameObject.layer;
                    Image newImage = sp.GetComponent<Image>();
                    newImage.mainTexture.name = _atlasName;
                    newImage.raycastTarget = false;
                    newImage.rectTransform.pivot = new Vector2(0.5f, 0.8f);
                    RectTransform rt = sp.transform as RectTransform;
                    if (rt)
                    {
                        rt.SetParent(base.rectTransform);
                        rt.localPosition = Vector3.zero;
                        rt.localRotation = Quaternion.identity;
                        rt.localScale = Vector3.one;
                    }

                    this.m_ImagesPool.Add(newImage);
                }
                #endregion
                var iconName = match.Groups[1].Value;

                var size1 = float.Parse(match.Groups[2].Value);

                // The tag's Image is the pool entry at the same position as the tag among all
                // tags.
                var m_Image = this.m_ImagesPool[this.m_ImagesVertexIndex.Count - 1];
                if (m_Image.sprite == null ||
                    (m_Image.sprite && m_Image.sprite.name != iconName))
                {
                    // An Image whose sprite is missing or named differently from the tag is
                    // deactivated; no sprite is assigned here.
                    m_Image.gameObject.SetActive(false);
                }

                m_Image.rectTransform.sizeDelta = new Vector2(size1, size1);
                m_Image.enabled = true;

            }

            //判断是否有已经不再使用的image？如果有则进行处理
            for (int i = this.m_ImagesVertexIndex.Count; i < this.m_ImagesPool.Count; i++)
            {
                // Images beyond the number of tags are hidden.
                if (this.m_ImagesPool[i])
                {
                    this.m_ImagesPool[i].enabled = false;
                }
            }
        }
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        isChange = false;
        string value = m_Text;

        // Swaps in the rewritten text only while the base builds the mesh, so the text property
        // still returns the markup.
        this.m_Text = m_OutputText;
        base.OnPopulateMesh(toFill);
        this.m_Text = value;

        if (this.m_Text == null || this.m_Text.Length == 0)
        {
            return;
        }
        UIVertex vert;
        vert = new UIVertex();
        bool loadDone = false;
        for (int i = 0; i < this.m_ImagesVertexIndex.Count; i++)
        {
            int endIndex = this.m_ImagesVertexIndex[i];
            RectTransform rt = this.m_ImagesPool[i].rectTransform;
            Vector2 size = rt.sizeDelta;
            // 判断文本绘制的顶点坐标是否可用
            if (endIndex < toFill.currentVertCount)
            {
                // Icon position is the tag character's last vertex plus half the icon size.
                toFill.PopulateUIVertex(ref vert, endIndex);
                if (isLoadImage)
                {
                    loadDone = true;
                    rt.anchoredPosition = new Vector2(vert.position.x + size.x / 2, vert.position.y + size.y / 2);
                }

                toFill.PopulateUIVertex(ref vert, endIndex - 3);
                var pos = vert.position;
                //字符替换为空白 四边形顶点信息有四个 因此要替换四次
                for (int j = endIndex, m = endIndex - 3; j > m; j--)
                {
                    // Vertices endIndex, endIndex - 1 and endIndex - 2 take the first vertex's
                    // position. The quad then has no area and draws nothing under the icon.
                    toFill.PopulateUIVertex(ref vert, endIndex);
                    vert.position = pos;
                    toFill.SetUIVertex(vert, j);
                }
            }

        }
        // isLoadImage is cleared only when an icon was placed. The next UpdateQuadImage then keeps
        // its list until the text changes.
        if (loadDone)
        {
            isLoadImage = false;
        }

        if (mAction != null && loadDone)
        {
            mAction();
        }

        //判断超链接
        for (int i = 0; i < m_HrefInfos.Count; i++)
        {
            var hrefInfo = m_HrefInfos[i];
            hrefInfo.boxes.Clear();
            // A link whose first vertex was not generated gets no boxes.
            if (hrefInfo.startIndex >= toFill.currentVertCount)
            {
                continue;
            }

            toFill.PopulateUIVertex(ref vert, hrefInfo.startIndex);
            var pos = vert.position;
            var bounds = new Bounds(pos, Vector3.zero);
            for (int j = hrefInfo.startIndex, m = hrefInfo.endIndex; j < m; j++)
            {
                if (j >= toFill.currentVertCount)
                {
                    break;
                }

                toFill.PopulateUIVertex(ref vert, j);
                pos = vert.position;
                // A vertex left of the current box means the label wrapped, so the box closes and
                // a new one starts; a link gets one box per line.
                if (pos.x < bounds.min.x)
                {
                    hrefInfo.boxes.Add(new Rect(bounds.min, bounds.size));
                    bounds = new Bounds(pos, Vector3.zero);
                }
                else
                {
                    bounds.Encapsulate(pos);
                }
            }
            hrefInfo.boxes.Add(new Rect(bounds.min, bounds.size));
        }
    }


    public HrefClickEvent onHrefClick
    {
        get { return m_OnHrefClick; }
        set { m_OnHrefClick = value; }
    }

    protected string GetOutputText()
    {
        s_TextBuilder.Length = 0;
        m_HrefInfos.Clear();
        var indexText = 0;
        // Links are matched in the raw text property, not in m_OutputText.
        var matches = s_HrefRegex.Matches(text);// 正则表达式匹配超链接
        for (var i = 0; i < matches.Count; i++)
        {
            var match = matches[i];
            s_TextBuilder.Append(text.Substring(indexText, match.Index - indexText));
            s_TextBuilder.Append("<color=blue>");//超链接text变色
            var group = match.Groups[1];
            // Records the label's vertex range in the output. For "ab<a href=x>cd</a>" the builder
            // holds "ab<color=blue>" (14 characters), so startIndex is 56 and endIndex is (14 + 2
            // - 1) * 4 + 3 = 63.
            HrefInfo hrefInfo = new HrefInfo()
                                                {
                                                    startIndex = s_TextBuilder.Length * 4, // 超链接里的文本起始顶点索引
                                                    // 超链接里的文本结束顶点索引
                                                    endIndex = (s_TextBuilder.Length + match.Groups[2].Length - 1) * 4 + 3,
                                                    name = group.Value
                                                };
            m_HrefInfos.Add(hrefInfo);

            s_TextBuilder.Append(match.Groups[2].Value);
            s_TextBuilder.Append("</color>");
            // Continues after the closing </a>.
            indexText = match.Index + match.Length;
        }
        s_TextBuilder.Append(text.Substring(indexText, text.Length - indexText));
        return s_TextBuilder.ToString();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Vector2 lp;
        // Converts the click into the Text's local space, the same space as the vertex positions
        // the boxes were built from.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position,
                                                                eventData.pressEventCamera, out lp);
        for (int i = 0; i < m_HrefInfos.Count; i++)
        {
            var hrefInfo = m_HrefInfos[i];
            var boxes = hrefInfo.boxes;
            for (int j = 0; j < boxes.Count; j++)
            {
                if (boxes[j].Contains(lp))
                {
                    Debug.LogError("" + hrefInfo.name);
                    // Stops at the first box containing the point, so at most one link fires per
                    // click.
                    m_OnHrefClick.Invoke(hrefInfo.name);
                    return;
                }
            }
        }
    }
}

/// <summary>
/// Holds a link's name, its label's vertex range in the output text, and the local rectangles
/// OnPopulateMesh rebuilds from that range on every mesh build.
/// </summary>
public class HrefInfo
{
    public int startIndex;
    public int endIndex;
    public string name;
    public readonly List<Rect> boxes = new List<Rect>();
}
