/*
 * Branch task info kinds; e_partner follows e_goods, so it equals 2.
 */
namespace BranchTaskStuct
{
	public enum BranchTaskInfoType : int
	{
		e_goods = 1,
		e_partner
	}
}
