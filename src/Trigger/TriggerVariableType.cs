/*
 * Trigger variable wrappers for bool and char values, each reporting its own ETriggerType.
 */
using System;

namespace Trigger
{
    internal class TriggerBool : Trigger.ITriggerVariable
    {
        /// <summary>
        /// Shared instances returned by GetTriggerBool, so callers using it get one object per
        /// value instead of a new allocation; the public constructor still creates fresh ones.
        /// </summary>
        private static readonly TriggerBool TriggerTrue = new TriggerBool(true);
        private static readonly TriggerBool TriggerFalse = new TriggerBool(false);

        public bool value;

        public TriggerBool(bool val)
        {
            value = val;
        }

        public static TriggerBool GetTriggerBool(bool val)
        {
            return val ? TriggerTrue : TriggerFalse;
        }

        public ETriggerType VariableType
        {
            get { return ETriggerType.Bool; }
        }
    }

    internal class TriggerChar : Trigger.ITriggerVariable
    {
        public char value;

        public TriggerChar(char val)
        {
            value = val;
        }

        public ETriggerType VariableType
        {
            get { return ETriggerType.Char; }
        }
    }
}
