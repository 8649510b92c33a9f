// Part of the PlayMaker stand-in: reads an FSM's definition file (assets/fsm/<name>.txt), in place of the FSM that PlayMaker keeps in a prefab.
//
// The file's format, one item a line; blank lines and lines starting with '#' are skipped, indentation is free:
//   var TYPE NAME = VALUE     an FSM variable; TYPE is float, int, bool or array (the value may be left out)
//   global EVENT -> STATE     a transition taken on EVENT from any state
//   state NAME                a state; the first state is where the FSM starts
//   action CLASS              an action of the last state, by class name (simple or full) of an FsmStateAction
//                             subclass in any loaded assembly; a state's actions are entered in this order
//   FIELD = VALUE             a public field of the last action; FIELD may be a path (a.b) into a nested object
//   on EVENT -> STATE         a transition of the last state; the event FINISHED is sent when every action of
//                             the state has called Finish()
// A VALUE is written as: a number; true/false; an enum member's name; a vector "x, y, z" or "x, y"; an array
// "a, b, c" (an empty value makes an empty array); a string as the rest of the line; an FsmEvent as the
// event's name; an FsmFloat/FsmInt/FsmBool/FsmArray either as a value of its own or as $NAME, which binds the
// field to the FSM variable NAME (the same instance, so actions and code see each other's writes).
// Fsm* fields that the file leaves out get a fresh variable of their own, as PlayMaker's fields do.
// Example:
//   var float CurSpeed = 0
//   global End -> Done
//   state Start
//     action StoryTalk
//       mWords = 1001
//       mTime = $TalkTime
//     on FINISHED -> Done
//   state Done
//     action StoryEnd
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    internal static class FsmLoader
    {
        private static Dictionary<string, Type> s_actionTypes;

        internal static void Load(Fsm fsm, string path)
        {
            string[] lines = File.ReadAllLines(path);
            FsmState state = null;
            FsmStateAction action = null;
            var targets = new List<KeyValuePair<int, string>>();
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string where = path + ":" + (i + 1) + ": ";
                string keyword = line.Split(' ')[0];
                string rest = line.Substring(keyword.Length).Trim();
                switch (keyword)
                {
                    case "var":
                        ReadVariable(fsm, rest, where);
                        break;
                    case "global":
                    case "on":
                        int arrow = rest.IndexOf("->", StringComparison.Ordinal);
                        if (arrow < 0 || (keyword == "on" && state == null))
                        {
                            throw new FormatException(where + "expected '" + keyword + " EVENT -> STATE' after a state");
                        }
                        string target = rest.Substring(arrow + 2).Trim();
                        (keyword == "on" ? state.Transitions : fsm.GlobalTransitions)[rest.Substring(0, arrow).Trim()] = target;
                        targets.Add(new KeyValuePair<int, string>(i + 1, target));
                        break;
                    case "state":
                        state = new FsmState(rest);
                        fsm.States.Add(state);
                        action = null;
                        break;
                    case "action":
                        if (state == null)
                        {
                            throw new FormatException(where + "an action must follow a state");
                        }
                        action = CreateAction(fsm, rest, where);
                        state.Actions.Add(action);
                        break;
                    default:
                        int eq = line.IndexOf('=');
                        if (eq < 0 || action == null)
                        {
                            throw new FormatException(where + "expected 'FIELD = VALUE' after an action");
                        }
                        SetPath(fsm, action, line.Substring(0, eq).Trim().Split('.'), 0, line.Substring(eq + 1).Trim(), where);
                        break;
                }
            }
            foreach (var target in targets)
            {
                if (!fsm.States.Exists(s => s.Name == target.Value))
                {
                    throw new FormatException(path + ":" + target.Key + ": no state " + target.Value);
                }
            }
        }

        private static void ReadVariable(Fsm fsm, string rest, string where)
        {
            int eq = rest.IndexOf('=');
            string[] head = (eq < 0 ? rest : rest.Substring(0, eq)).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (head.Length != 2)
            {
                throw new FormatException(where + "expected 'var TYPE NAME = VALUE'");
            }
            Type type;
            switch (head[0])
            {
                case "float": type = typeof(FsmFloat); break;
                case "int": type = typeof(FsmInt); break;
                case "bool": type = typeof(FsmBool); break;
                case "array": type = typeof(FsmArray); break;
                default: throw new FormatException(where + "unknown variable type " + head[0]);
            }
            NamedVariable variable = fsm.Variables.Get(type, head[1]);
            if (eq >= 0)
            {
                SetVariableValue(variable, rest.Substring(eq + 1).Trim());
            }
        }

        private static void SetVariableValue(NamedVariable variable, string text)
        {
            if (variable is FsmArray)
            {
                ((FsmArray)variable).Values = (object[])Parse(typeof(object[]), text);
            }
            else
            {
                PropertyInfo value = variable.GetType().GetProperty("Value");
                value.SetValue(variable, Parse(value.PropertyType, text));
            }
        }

        private static FsmStateAction CreateAction(Fsm fsm, string name, string where)
        {
            if (s_actionTypes == null)
            {
                s_actionTypes = new Dictionary<string, Type>();
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type type in types)
                    {
                        if (type != null && !type.IsAbstract && typeof(FsmStateAction).IsAssignableFrom(type))
                        {
                            s_actionTypes[type.Name] = type;
                            s_actionTypes[type.FullName] = type;
                        }
                    }
                }
            }
            Type actionType;
            if (!s_actionTypes.TryGetValue(name, out actionType))
            {
                throw new FormatException(where + "no action class " + name);
            }
            var action = (FsmStateAction)Activator.CreateInstance(actionType);
            action.Fsm = fsm;
            foreach (FieldInfo field in actionType.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (typeof(NamedVariable).IsAssignableFrom(field.FieldType) && field.GetValue(action) == null)
                {
                    field.SetValue(action, Activator.CreateInstance(field.FieldType));
                }
            }
            return action;
        }

        /// <summary>
        /// Sets the field at path[index..] of obj and returns obj (so a struct on the way is set back).
        /// </summary>
        private static object SetPath(Fsm fsm, object obj, string[] path, int index, string text, string where)
        {
            FieldInfo field = obj.GetType().GetField(path[index], BindingFlags.Public | BindingFlags.Instance);
            if (field == null)
            {
                throw new FormatException(where + obj.GetType().Name + " has no public field " + path[index]);
            }
            object value;
            if (index < path.Length - 1)
            {
                value = field.GetValue(obj) ?? Activator.CreateInstance(field.FieldType);
                value = SetPath(fsm, value, path, index + 1, text, where);
            }
            else if (typeof(NamedVariable).IsAssignableFrom(field.FieldType) && text.StartsWith("$"))
            {
                value = fsm.Variables.Get(field.FieldType, text.Substring(1));
            }
            else if (typeof(NamedVariable).IsAssignableFrom(field.FieldType))
            {
                value = Activator.CreateInstance(field.FieldType);
                SetVariableValue((NamedVariable)value, text);
            }
            else if (field.FieldType == typeof(FsmEvent))
            {
                value = new FsmEvent(text);
            }
            else
            {
                try
                {
                    value = Parse(field.FieldType, text);
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
                {
                    throw new FormatException(where + "bad value for " + field.Name + ": " + e.Message);
                }
            }
            field.SetValue(obj, value);
            return obj;
        }

        private static object Parse(Type type, string text)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text, true);
            }
            if (type.IsArray)
            {
                string[] items = text.Length == 0 ? new string[0] : text.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(Parse(type.GetElementType(), items[i].Trim()), i);
                }
                return array;
            }
            if (type == typeof(object))
            {
                return text;
            }
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                float[] f = (float[])Parse(typeof(float[]), text);
                return type == typeof(Vector3) ? (object)new Vector3(f[0], f[1], f[2]) : new Vector2(f[0], f[1]);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
