/*
 * Enter and exit directions, from defult at 0 through right_out at 8.
 */
namespace GameStory
{
	public enum LiHuiEnterType : int
	{
		defult,
		top_in,
		bottom_in,
		left_in,
		right_in,
		top_out,
		bottom_out,
		left_out,
		right_out
	}
}
