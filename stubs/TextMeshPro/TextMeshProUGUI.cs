// Part of the TextMeshPro stand-in: the text component of the UI canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
