/*
 * Parses a switch circuit expression such as "1*(2/3)" into a binary tree of CircuitNode objects,
 * then evaluates that tree against the live switch attachments. Init works recursively. A string
 * with no operator becomes a Switch leaf holding a parsed id. Any other string becomes an Operator
 * node whose left and right children are new nodes initialised from substrings. '*' means And,
 * while '/' and '|' both mean Or. CircuitOut walks the tree, and each leaf looks up its switch
 * through the graph manager at read time, so results follow switch changes without re-parsing.
 */
using Game.Graph;
using Game.Wonderland;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Game.Wonderland.Circuit
{
    public class CircuitNode : ICircuitNode
    {
        #region Constant

        /// <summary>
        /// Two spellings are accepted for Or, and OperatorStringToOperatorType maps both to
        /// CircuitOperatorType.Or.
        /// </summary>
        protected const string OPERATOR_OR_1ST = "/";
        protected const string OPERATOR_OR_2ND = "|";
        protected const string OPERATOR_AND = "*";
        protected const string OPERATOR_LEFT_BRACKET = "(";
        protected const string OPERATOR_RIGHT_BRACKET = ")";

        #endregion Constant

        #region Field

        /// <summary>
        /// Each Switch leaf needs this to find its attachment when evaluated, and Init passes it
        /// down to every child node it creates.
        /// </summary>
        protected IGraphManager m_graph_manager = null;
        protected ICircuitNode m_node_left = null;
        protected ICircuitNode m_node_right = null;

        /// <summary>
        /// Holds the diagram as given to the last Init call on this node, spaces included, and is
        /// only used in log text. When the whole string is wrapped in one bracket pair, the
        /// recursive Init overwrites it with the inner text.
        /// </summary>
        protected string m_diagram_desc = string.Empty;

        protected CircuitNodeType m_circuit_node_type = CircuitNodeType.Not_Defined;
        protected CircuitOperatorType m_circuit_operator_type = CircuitOperatorType.Not_Defined;

        /// <summary>
        /// Stays -1 until Init parses a Switch leaf; Operator nodes never set it.
        /// </summary>
        protected int m_switch_attachment_id = -1;

        #endregion Field

        #region Constructor

        public CircuitNode()
        {
        }

        #endregion Constructor

        /// <summary>
        /// Must run before CircuitOut or GetDescription. On empty input or unmatched brackets it
        /// logs and returns, leaving the node Not_Defined, and CircuitOut then logs an error for
        /// that node and reports true.
        /// </summary>
        public void Init(IGraphManager p_graph_manager, string p_circuit_diagram)
        {
            m_graph_manager = p_graph_manager;
            m_diagram_desc = p_circuit_diagram;

            // Spaces are removed first so every later index computation treats "1 * 2" like "1*2";
            // the spaced original stays in m_diagram_desc.
            p_circuit_diagram = RemoveSpace(p_circuit_diagram);

            if (string.IsNullOrEmpty(p_circuit_diagram))
            {
                LogHelper.LogError("string is null or empty: " + p_circuit_diagram);
                return;
            }
            if (false == BracketMatched(p_circuit_diagram))
            {
                LogHelper.LogError("Bracket not matched: " + p_circuit_diagram);
                return;
            }

            // An operator-free string is a single switch with or without brackets, so "(5)" and
            // "5" both become a leaf with id 5. This check comes before any bracket handling, so a
            // bracketed leaf never reaches GetFirstBracketPairIndex.
            if (IndexofLastOperator(p_circuit_diagram) < 0)
            {
                CircuitNodeType = CircuitNodeType.Switch;

                p_circuit_diagram = RemoveBrackets(p_circuit_diagram);

                // int.Parse throws FormatException if the remaining text is not a plain integer,
                // for example when it contains a character that is neither an operator nor a
                // bracket.
                int switch_id = int.Parse(p_circuit_diagram);
                SwitchId = switch_id;

                return;
            }

            // Without brackets the last operator becomes the root, so operators combine left to
            // right with no precedence between And and Or. "1*2/3" splits at index 3 into "1*2"
            // and "3", meaning (1 And 2) Or 3, while "1/2*3" means (1 Or 2) And 3.
            if (false == ContainBracket(p_circuit_diagram))
            {
                int operator_index = IndexofLastOperator(p_circuit_diagram);

                string operator_string = p_circuit_diagram.Substring(operator_index, 1);
                CircuitNodeType = CircuitNodeType.Operator;
                CircuitOperatorType = OperatorStringToOperatorType(operator_string);

                ICircuitNode node_left = new CircuitNode();
                string diagram_left = p_circuit_diagram.Substring(0, operator_index);
                node_left.Init(p_graph_manager, diagram_left);
                CircuitLeft = node_left;

                ICircuitNode node_right = new CircuitNode();
                string diagram_right = p_circuit_diagram.Substring(operator_index + 1);
                node_right.Init(p_graph_manager, diagram_right);
                CircuitRight = node_right;

                return;
            }

            // Only the first '(' and its matching ')' decide the split; later groups stay inside
            // the child substrings and are handled by their own Init.
            int[] bracket_pair_index = GetFirstBracketPairIndex(p_circuit_diagram);

            if (null == bracket_pair_index)
            {
                LogHelper.LogError("BracketPair not exist: " + p_circuit_diagram);
                return;
            }

            // Text strictly between the pair: for "(1/2)*3" the pair is [0, 4], so this is "1/2".
            string string_in_bracket = p_circuit_diagram.Substring(bracket_pair_index[0] + 1, bracket_pair_index[1] - bracket_pair_index[0] - 1);

            // When the whole string is one group, as in "(1*2)", this same node re-parses the
            // inner text instead of gaining a child, which strips the redundant outer brackets.
            if (bracket_pair_index[0] == 0
                && bracket_pair_index[1] == (p_circuit_diagram.Length - 1))
            {
                Init(p_graph_manager, string_in_bracket);
            }
            else
            {
                ICircuitNode node_bracket = new CircuitNode();
                node_bracket.Init(p_graph_manager, string_in_bracket);

                // Group at the start, e.g. "(1/2)*3": the character right after ')' (index 5) is
                // the operator, and everything from index 6 on is the right operand "3". The code
                // relies on exactly one operator character following the group.
                if (bracket_pair_index[0] == 0)
                {
                    CircuitLeft = node_bracket;
                    CircuitNodeType = CircuitNodeType.Operator;
                    CircuitOperatorType = OperatorStringToOperatorType(p_circuit_diagram.Substring(bracket_pair_index[1] + 1, 1));

                    ICircuitNode node_right = new CircuitNode();
                    node_right.Init(p_graph_manager, p_circuit_diagram.Substring(bracket_pair_index[1] + 2));
                    CircuitRight = node_right;
                }
                else if (bracket_pair_index[1] == (p_circuit_diagram.Length - 1))
                {
                    // Group at the end, e.g. "1*2/(3*4)" with pair [4, 8]. The operator is the
                    // character before '(' (index 3, "/"), the left operand is "1*2", and the
                    // group node becomes the right child.
                    ICircuitNode node_left = new CircuitNode();
                    node_left.Init(p_graph_manager, p_circuit_diagram.Substring(0, bracket_pair_index[0] - 1));
                    CircuitLeft = node_left;

                    CircuitNodeType = CircuitNodeType.Operator;
                    CircuitOperatorType = OperatorStringToOperatorType(p_circuit_diagram.Substring(bracket_pair_index[0] - 1, 1));
                    CircuitRight = node_bracket;
                }
                else
                {
                    // Group in the middle: the split falls at the last operator in the whole
                    // string that lies outside every bracket pair.
                    int operator_index = IndexofLastTopLevelOperator(p_circuit_diagram);

                    // For "1*(2/3)*4" the scan from the right meets "*" at index 7 at depth 0,
                    // giving left "1*(2/3)" and right "4".
                    ICircuitNode node_left = new CircuitNode();
                    node_left.Init(p_graph_manager, p_circuit_diagram.Substring(0, operator_index));
                    CircuitLeft = node_left;
                    CircuitNodeType = CircuitNodeType.Operator;
                    CircuitOperatorType = OperatorStringToOperatorType(p_circuit_diagram.Substring(operator_index, 1));
                    ICircuitNode node_right = new CircuitNode();
                    node_right.Init(p_graph_manager, p_circuit_diagram.Substring(operator_index + 1));
                    CircuitRight = node_right;
                }
            }
        }

        #region Property

        protected IGraphManager GraphManager
        {
            get
            {
                return m_graph_manager;
            }
        }

        protected string CircuitDiagram
        {
            get
            {
                return m_diagram_desc;
            }
        }

        protected CircuitNodeType CircuitNodeType
        {
            get
            {
                return m_circuit_node_type;
            }
            set
            {
                m_circuit_node_type = value;
            }
        }

        protected CircuitOperatorType CircuitOperatorType
        {
            get
            {
                return m_circuit_operator_type;
            }
            set
            {
                m_circuit_operator_type = value;
            }
        }

        /// <summary>
        /// Resolved on every read by a linear scan of the default section's attachments for a
        /// Wonderland_Switch whose AttachmentId equals SwitchId. The match is cast directly, so
        /// attachments of that type are expected to be SwitchAttachment instances. Returns null
        /// with a warning when no attachment matches or the graph manager is missing.
        /// </summary>
        protected SwitchAttachment SwitchAttachment
        {
            get
            {
                if (null == GraphManager)
                {
                    return null;
                }
                List<IAttachment> attachment_list = GraphManager.DefaultSectionManager.AttachmentManager.AttachmentList;
                for (int i = 0; i < attachment_list.Count; i++)
                {
                    IAttachment attachment = attachment_list[i];
                    if (attachment.AttachmentType == Game.PVE.AttachmentType.Wonderland_Switch
                        && attachment.AttachmentId == SwitchId)
                    {
                        return (SwitchAttachment)attachment;
                    }
                }

                LogHelper.LogWarnning("SwitchAttachment not found: " + SwitchId);

                return null;
            }
        }

        protected int SwitchId
        {
            get
            {
                return m_switch_attachment_id;
            }
            set
            {
                m_switch_attachment_id = value;
            }
        }

        #endregion Property



        #region ICircuitNode

        /// <summary>
        /// Recursive evaluation. And and Or combine the children with C# short-circuit operators,
        /// so the right subtree is not read when the left already decides the result. A leaf with
        /// no matching switch gives false; an undefined operator or node type logs an error and
        /// falls through to true.
        /// </summary>
        public bool CircuitOut
        {
            get
            {
                switch (CircuitNodeType)
                {
                    case CircuitNodeType.Operator:
                        if (null == CircuitLeft)
                        {
                            LogHelper.LogError("CircuitLeft is null.");
                            return false;
                        }
                        if (null == CircuitRight)
                        {
                            LogHelper.LogError("CircuitRight is null.");
                            return false;
                        }
                        switch (CircuitOperatorType)
                        {
                            case CircuitOperatorType.And:
                                return CircuitLeft.CircuitOut
                                    && CircuitRight.CircuitOut;
                            case CircuitOperatorType.Or:
                                return CircuitLeft.CircuitOut
                                    || CircuitRight.CircuitOut;
                            default:
                                LogHelper.LogError("OperatorType not defined: " + CircuitOperatorType);
                                break;
                        }
                        break;
                    case CircuitNodeType.Switch:
                        if (null == SwitchAttachment)
                        {
                            LogHelper.LogError("SwitchAttachment is null.");
                            return false;
                        }
                        // The property is resolved a second time here, so each leaf evaluation
                        // scans the attachment list twice.
                        return SwitchAttachment.SwitchResult;
                    default:
                        LogHelper.LogError("CircuitNodeType not defined: " + CircuitNodeType);
                        break;
                }
                return true;
            }
        }

        public ICircuitNode CircuitLeft
        {
            get
            {
                return m_node_left;
            }
            set
            {
                m_node_left = value;
            }
        }

        public ICircuitNode CircuitRight
        {
            get
            {
                return m_node_right;
            }
            set
            {
                m_node_right = value;
            }
        }

        /// <summary>
        /// Builds a fully bracketed form with enum names; for example "1*2/3" gives "( ( 1 And 2 )
        /// Or 3 )", which shows the grouping Init actually produced.
        /// </summary>
        public string GetDescription()
        {
            switch (CircuitNodeType)
            {
                case CircuitNodeType.Operator:
                    return "( " + CircuitLeft.GetDescription() + " " + CircuitOperatorType + " " + CircuitRight.GetDescription() + " )";
                case CircuitNodeType.Switch:
                    return SwitchId + string.Empty;
                default:
                    LogHelper.LogWarnning("CircuitNode type not defined: " + CircuitNodeType + " ==> " + CircuitDiagram);
                    return string.Empty;
            }
        }

        #endregion ICircuitNode


        #region Static

        protected static bool IsLeftBracket(string p_string)
        {
            if (p_string == OPERATOR_LEFT_BRACKET)
            {
                return true;
            }
            return false;
        }

        protected static bool IsRightBracket(string p_string)
        {
            if (p_string == OPERATOR_RIGHT_BRACKET)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the position of the rightmost operator of any kind, ignoring brackets, or -1
        /// when there is none; for "1*(2/3)" this is 4, inside the group.
        /// </summary>
        protected static int IndexofLastOperator(string p_diagram)
        {
            int operator_and_index = p_diagram.LastIndexOf(OPERATOR_AND);
            int operator_or_1st_index = p_diagram.LastIndexOf(OPERATOR_OR_1ST);
            int operator_or_2nd_index = p_diagram.LastIndexOf(OPERATOR_OR_2ND);

            int operator_index = System.Math.Max(System.Math.Max(operator_and_index, operator_or_1st_index), operator_or_2nd_index);

            if (operator_index >= 0)
            {
                return operator_index;
            }
            return -1;
        }

        /// <summary>
        /// Scans right to left, counting ')' as entering a group and '(' as leaving one, and
        /// returns the first operator seen at depth 0. That is the rightmost operator outside all
        /// brackets, or -1 if there is none.
        /// </summary>
        private static int IndexofLastTopLevelOperator(string p_diagram)
        {
            int depth = 0;
            for (int i = p_diagram.Length - 1; i >= 0; i--)
            {
                string char_at_i = p_diagram.Substring(i, 1);
                if (IsRightBracket(char_at_i))
                {
                    depth += 1;
                }
                else if (IsLeftBracket(char_at_i))
                {
                    depth -= 1;
                }
                else if (depth == 0
                    && (char_at_i == OPERATOR_AND || char_at_i == OPERATOR_OR_1ST || char_at_i == OPERATOR_OR_2ND))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Drops every bracket, not just an outer pair. Init only calls it on operator-free
        /// strings, where that leaves just the id digits.
        /// </summary>
        protected static string RemoveBrackets(string p_diagram)
        {
            p_diagram = p_diagram.Replace(OPERATOR_LEFT_BRACKET, string.Empty);
            p_diagram = p_diagram.Replace(OPERATOR_RIGHT_BRACKET, string.Empty);

            p_diagram = p_diagram.Trim();

            return p_diagram;
        }

        protected static string RemoveSpace(string p_diagram)
        {
            return p_diagram.Replace(" ", string.Empty);
        }

        /// <summary>
        /// True if either bracket character occurs anywhere; a lone ')' also counts.
        /// </summary>
        protected static bool ContainBracket(string p_diagram)
        {
            if (p_diagram.IndexOf(OPERATOR_LEFT_BRACKET) >= 0)
            {
                return true;
            }
            if (p_diagram.IndexOf(OPERATOR_RIGHT_BRACKET) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any other text logs an error and returns Not_Defined, which later makes CircuitOut log
        /// an error and return true for that node.
        /// </summary>
        protected static CircuitOperatorType OperatorStringToOperatorType(string p_operator_string)
        {
            if (p_operator_string == OPERATOR_AND)
            {
                return CircuitOperatorType.And;
            }
            if (p_operator_string == OPERATOR_OR_1ST || p_operator_string == OPERATOR_OR_2ND)
            {
                return CircuitOperatorType.Or;
            }
            LogHelper.LogError("Operator type not defined: " + p_operator_string);
            return CircuitOperatorType.Not_Defined;
        }

        /// <summary>
        /// Counts depth from the first '(' to the end of the string and requires it to finish at 0.
        /// "(1*(2/3))" ends at 0 and passes, while "(1*2" ends at 1 and fails. With no '(' the
        /// string passes only if it also has no ')'. Empty input logs and returns true.
        /// </summary>
        protected static bool BracketMatched(string p_diagram)
        {
            if (string.IsNullOrEmpty(p_diagram))
            {
                LogHelper.LogError("diagram is null");
                return true;
            }

            int first_bracket_index = p_diagram.IndexOf(OPERATOR_LEFT_BRACKET);
            if (first_bracket_index < 0)
            {
                if (p_diagram.IndexOf(OPERATOR_RIGHT_BRACKET) < 0)
                {
                    return true;
                }
                return false;
            }

            int check_value = 1;

            for (int i = first_bracket_index + 1; i < p_diagram.Length; i++)
            {
                string char_at_i = p_diagram.Substring(i, 1);
                if (IsLeftBracket(char_at_i))
                {
                    check_value += 1;
                }
                else if (IsRightBracket(char_at_i))
                {
                    check_value -= 1;
                }
            }
            if (check_value == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns {open, close} for the first '(' and its matching ')', stopping as soon as depth
        /// returns to 0; for "(1/2)*(3)" it returns {0, 4}. Returns null with an error when there
        /// is no '(' or it is never closed.
        /// </summary>
        protected static int[] GetFirstBracketPairIndex(string p_diagram)
        {
            if (string.IsNullOrEmpty(p_diagram))
            {
                LogHelper.LogError("diagram is null");
                return null;
            }

            int bracket_index_1st = p_diagram.IndexOf(OPERATOR_LEFT_BRACKET);
            int bracket_index_2nd = -1;
            if (bracket_index_1st < 0)
            {
                LogHelper.LogError("Left bracket not exist: " + p_diagram);
                return null;
            }

            int check_value = 1;

            for (int i = bracket_index_1st + 1; i < p_diagram.Length; i++)
            {
                string char_at_i = p_diagram.Substring(i, 1);
                if (IsLeftBracket(char_at_i))
                {
                    check_value += 1;
                }
                else if (IsRightBracket(char_at_i))
                {
                    check_value -= 1;
                }

                if (check_value == 0)
                {
                    bracket_index_2nd = i;

                    return new int[] { bracket_index_1st, bracket_index_2nd };
                }
            }

            LogHelper.LogError("matched bracket not found: " + p_diagram);
            return null;
        }

        #endregion Static
    }
}
