// Part of the Unity engine stand-in: global render, quality and utility settings that only keep their values.
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Values set here change no drawing; the Blit and screenshot calls are empty.
    /// </summary>
    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static float fogDensity { get; set; } = 0.01f;
    }

    public enum FogMode
    {
        Linear = 1,
        Exponential = 2,
        ExponentialSquared = 3
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing, unlike Unity, which draws source into dest.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass)
        {
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// Saves no file, unlike Unity.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
        }
    }

    public static class SortingLayer
    {
        public static int NameToID(string name)
        {
            return name == "Default" ? 0 : Shader.PropertyToID("sortinglayer:" + name);
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// An in-memory string, not the system clipboard as in Unity.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class ColorUtility
    {
        // "#RGB", "#RRGGBB", "#RRGGBBAA" (or without '#') and a few colour names, as Unity reads them.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }
            // Seven names are known here; Unity knows more, such as cyan and magenta.
            switch (htmlString.ToLowerInvariant())
            {
                case "red": color = Color.red; return true;
                case "green": color = Color.green; return true;
                case "blue": color = Color.blue; return true;
                case "white": color = Color.white; return true;
                case "black": color = Color.black; return true;
                case "yellow": color = Color.yellow; return true;
                case "grey":
                case "gray": color = Color.gray; return true;
            }
            string hex = htmlString.StartsWith("#") ? htmlString.Substring(1) : htmlString;
            uint v;
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
            {
                return false;
            }
            switch (hex.Length)
            {
                case 3:
                    color = new Color(((v >> 8) & 0xF) * 17 / 255f, ((v >> 4) & 0xF) * 17 / 255f, (v & 0xF) * 17 / 255f, 1f);
                    return true;
                case 4:
                    color = new Color(((v >> 12) & 0xF) * 17 / 255f, ((v >> 8) & 0xF) * 17 / 255f, ((v >> 4) & 0xF) * 17 / 255f, (v & 0xF) * 17 / 255f);
                    return true;
                case 6:
                    color = new Color(((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f, 1f);
                    return true;
                case 8:
                    color = new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);
                    return true;
            }
            return false;
        }
    }

    public static class RectTransformUtility
    {
        // Screen point to the rect's local space: through the camera when one is given, else screen space overlay.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = ScreenToWorld(screenPoint, cam, rect);
            localPoint = rect.InverseTransformPoint(world);
            // Always true here; Unity gives false when the screen ray misses the rect's plane.
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local);
            return rect.rect.Contains(local);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint + new Vector2(Screen.width / 2f, Screen.height / 2f) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        private static Vector3 ScreenToWorld(Vector2 screenPoint, Camera cam, RectTransform rect)
        {
            if (cam == null)
            {
                return new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, rect.position.z);
            }
            Plane plane = new Plane(rect.rotation * Vector3.back, rect.position);
            Ray ray = cam.ScreenPointToRay(screenPoint);
            float enter;
            return plane.Raycast(ray, out enter) ? ray.GetPoint(enter) : rect.position;
        }
    }
}
