using System;

namespace Trigger
{
    /// <summary>
    /// 触发条件 Trigger Condition
    /// </summary>
    public class Condition
    { // Condition
        /// <summary>
        /// Which of the parameter fields below are read depends on this type; unused ones stay at
        /// their defaults.
        /// </summary>
        public TDStruct.TriggerType type;           // 条件类型 Condition Type
        public string string_1;         //String Param 1
        public int int_1;               // Integer Param 1
        public int int_2;               // Integer Param 2
        public bool bool_1;             // Boolean Param         
        public Int32[] intarr;          // Integer Param. Array of Int.
    }
}
