// Part of the xLua stand-in: a Lua table seen from C#, with xLua's mapping of values to C# types.
using System;
using System.Reflection;
using MoonSharp.Interpreter;

namespace XLua
{
    public class LuaTable
    {
        private readonly Table m_table;

        internal LuaTable(Table table)
        {
            m_table = table;
        }

        /// <summary>
        /// A table read into a C# class or struct becomes a new instance whose public fields and
        /// properties take the table's values of the same names (a copy, as xLua makes).
        /// </summary>
        public T Get<T>(string key)
        {
            return (T)ToType(m_table.Get(key), typeof(T));
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            object clr = value;
            if (clr is LuaTable)
            {
                clr = ((LuaTable)clr).m_table;
            }
            m_table.Set(DynValue.FromObject(m_table.OwnerScript, key), DynValue.FromObject(m_table.OwnerScript, clr));
        }

        /// <summary>
        /// A Lua value as xLua hands it to object: integral numbers as long, others as double,
        /// tables as LuaTable.
        /// </summary>
        internal static object ToObject(DynValue value)
        {
            switch (value.Type)
            {
                case DataType.Nil:
                case DataType.Void:
                    return null;
                case DataType.Number:
                    double number = value.Number;
                    if (Math.Floor(number) == number && Math.Abs(number) < 9.2e18)
                    {
                        return (long)number;
                    }
                    return number;
                case DataType.Table:
                    return new LuaTable(value.Table);
                default:
                    return value.ToObject();
            }
        }

        private static object ToType(DynValue value, Type type)
        {
            if (value.IsNil())
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(object))
            {
                return ToObject(value);
            }
            if (type == typeof(LuaTable))
            {
                return value.Type == DataType.Table ? new LuaTable(value.Table) : null;
            }
            if (type.IsEnum && value.Type == DataType.Number)
            {
                return Enum.ToObject(type, (long)value.Number);
            }
            if (value.Type == DataType.Table && !type.IsPrimitive && type != typeof(string) && !type.IsArray
                && !typeof(Delegate).IsAssignableFrom(type))
            {
                object instance = Activator.CreateInstance(type, true);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    DynValue member = value.Table.Get(field.Name);
                    if (!member.IsNil())
                    {
                        field.SetValue(instance, ToType(member, field.FieldType));
                    }
                }
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    DynValue member = value.Table.Get(property.Name);
                    if (property.CanWrite && property.GetIndexParameters().Length == 0 && !member.IsNil())
                    {
                        property.SetValue(instance, ToType(member, property.PropertyType));
                    }
                }
                return instance;
            }
            return value.ToObject(type);
        }
    }
}
