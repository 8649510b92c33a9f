/*
 * Two comparer classes let generic comparison code evaluate conditions on FENVEFEN.SubTaskType and
 * eNetWorkState values. Each overrides every ICompareValue operation with the matching built-in C#
 * operator. Neither class holds state, so one instance can serve any number of comparisons.
 */
namespace behaviac
{
	public class CompareValue_FENVEFEN_SubTaskType : ICompareValue<FENVEFEN.SubTaskType>
    {
        public CompareValue_FENVEFEN_SubTaskType()
        {
        }

        public override bool Equal(FENVEFEN.SubTaskType lhs, FENVEFEN.SubTaskType rhs)
        {
            return (lhs == rhs);
        }

        public override bool NotEqual(FENVEFEN.SubTaskType lhs, FENVEFEN.SubTaskType rhs)
        {
            return (lhs != rhs);
        }

        public override bool Greater(FENVEFEN.SubTaskType lhs, FENVEFEN.SubTaskType rhs)
        {
            // For enum operands the relational operators compare the underlying integer values, so
            // the ordering follows the numbers assigned to the members, not their names.
            return (lhs > rhs);
        }
        
        public override bool GreaterEqual(FENVEFEN.SubTaskType lhs, FENVEFEN.SubTaskType rhs)
        {
            return (lhs >= rhs);
        }

        public override bool Less(FENVEFEN.SubTaskType lhs, FENVEFEN.SubTaskType rhs)
        {
            return (lhs < rhs);
        }

        public override bool LessEqual(FENVEFEN.SubTaskType lhs, FENVEFEN.SubTaskType rhs)
        {
            return (lhs <= rhs);
        }
    }

	public class CompareValue_eNetWorkState : ICompareValue<eNetWorkState>
    {
        public CompareValue_eNetWorkState()
        {
        }

        public override bool Equal(eNetWorkState lhs, eNetWorkState rhs)
        {
            return (lhs == rhs);
        }

        public override bool NotEqual(eNetWorkState lhs, eNetWorkState rhs)
        {
            return (lhs != rhs);
        }

        public override bool Greater(eNetWorkState lhs, eNetWorkState rhs)
        {
            // As in the other comparer, ordering uses the underlying enum values, and a value
            // outside the declared members still compares by its number.
            return (lhs > rhs);
        }
        
        public override bool GreaterEqual(eNetWorkState lhs, eNetWorkState rhs)
        {
            return (lhs >= rhs);
        }

        public override bool Less(eNetWorkState lhs, eNetWorkState rhs)
        {
            return (lhs < rhs);
        }

        public override bool LessEqual(eNetWorkState lhs, eNetWorkState rhs)
        {
            return (lhs <= rhs);
        }
    }
}
