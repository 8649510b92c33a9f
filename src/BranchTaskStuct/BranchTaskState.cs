/*
 * Branch task progress: e_not_get 0, e_doing 1, e_finished 2.
 */
namespace BranchTaskStuct
{
	public enum BranchTaskState : int
	{
		e_not_get,
		e_doing,
		e_finished
	}
}
