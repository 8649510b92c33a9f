// Part of the Unity engine stand-in: DefaultControls, which builds UI objects from code.
namespace UnityEngine.UI
{
    public static class DefaultControls
    {
        // The sprites the controls are made with; none are drawn here.
        public struct Resources
        {
        }

        // A 100 x 100 object named "Image" with an Image, as Unity makes it.
        public static GameObject CreateImage(Resources resources)
        {
            GameObject go = new GameObject("Image", typeof(RectTransform));
            ((RectTransform)go.transform).sizeDelta = new Vector2(100f, 100f);
            go.AddComponent<Image>();
            return go;
        }
    }
}
