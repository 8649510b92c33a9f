// Part of the Unity engine stand-in: ILayoutController, a component that sets RectTransform sizes.
namespace UnityEngine.UI
{
    public interface ILayoutController
    {
        void SetLayoutHorizontal();
        void SetLayoutVertical();
    }
}
