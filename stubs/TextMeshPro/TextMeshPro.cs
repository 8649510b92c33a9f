// Part of the TextMeshPro stand-in: the text component placed in the 3D scene.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
