/*
 * Numeric codes, starting at 1, for the story shake target and strength and the left or right show
 * position.
 */
namespace GameStory
{
    public enum StoryShake
    {
        ui = 1,
        scene = 2,
        ui_scene = 3,
    }

    public enum StoryShakeType
    {
        strong = 1,
        weak = 2,
    }

    public enum ShowPos
    {
        _left = 1,
        _right = 2,
        _left_and_clear_right = 3,
        _right_and_clear_left = 4
    }
}
