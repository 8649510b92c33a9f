// Part of the Unity engine stand-in: the bridge to Java (AndroidJavaObject/AndroidJavaClass), dispatching to registered stand-ins.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message)
            : base(message)
        {
        }
    }

    // A Java object. Its calls go by reflection to a .NET object: the public methods, properties and fields
    // of that object, matched by name and argument count, stand in for the Java members.
    public class AndroidJavaObject : IDisposable
    {
        private static readonly Dictionary<string, object> s_Classes = new Dictionary<string, object>();

        internal object m_Target;

        static AndroidJavaObject()
        {
            Register("com.unity3d.player.UnityPlayer", new StandIn.UnityPlayer());
        }

        internal AndroidJavaObject(object target)
        {
            m_Target = target;
        }

        // Creates an instance of a registered class: calls the stand-in's static-side method "New" with the arguments.
        public AndroidJavaObject(string className, params object[] args)
        {
            object statics = Lookup(className);
            m_Target = Unwrap(Invoke(statics, "New", args));
        }

        // Registers the stand-in for a Java class: `statics` answers AndroidJavaClass(javaClass).CallStatic/GetStatic,
        // and, through a method "New", new AndroidJavaObject(javaClass, args). Objects it returns become AndroidJavaObjects.
        public static void Register(string javaClass, object statics)
        {
            lock (s_Classes)
            {
                s_Classes[javaClass] = statics;
            }
        }

        internal static object Lookup(string className)
        {
            lock (s_Classes)
            {
                object statics;
                if (!s_Classes.TryGetValue(className, out statics))
                {
                    throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
                }
                return statics;
            }
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(m_Target, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(m_Target, methodName, args));
        }

        /// <summary>
        /// There is no Set or SetStatic here, and no CallStatic or GetStatic on AndroidJavaObject
        /// itself, while Unity's AndroidJavaObject has all of them.
        /// </summary>
        public T Get<T>(string fieldName)
        {
            return Convert<T>(GetMember(m_Target, fieldName));
        }

        public IntPtr GetRawObject()
        {
            // Always IntPtr.Zero here; in Unity this returns the JNI reference of the wrapped Java
            // object.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Does nothing here; Unity's Dispose releases the JNI global reference held for the Java
        /// object.
        /// </summary>
        public void Dispose()
        {
        }

        internal static object Invoke(object target, string methodName, object[] args)
        {
            args = args ?? new object[0];
            object[] plain = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                plain[i] = Unwrap(args[i]);
            }
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                if (m.Name != methodName || !Fits(m.GetParameters(), plain))
                {
                    continue;
                }
                try
                {
                    return m.Invoke(m.IsStatic ? null : target, ConvertArgs(m.GetParameters(), plain));
                }
                catch (TargetInvocationException e)
                {
                    throw new AndroidJavaException("java.lang.Exception: " + (e.InnerException ?? e).Message);
                }
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' and " + args.Length + " arguments");
        }

        internal static object GetMember(object target, string name)
        {
            Type t = target.GetType();
            PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (p != null)
            {
                return p.GetValue(p.GetGetMethod().IsStatic ? null : target);
            }
            FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (f != null)
            {
                return f.GetValue(f.IsStatic ? null : target);
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no field with name='" + name + "'");
        }

        private static object Unwrap(object o)
        {
            AndroidJavaObject j = o as AndroidJavaObject;
            return j != null ? j.m_Target : o;
        }

        private static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length)
            {
                return false;
            }
            for (int i = 0; i < ps.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                if (args[i] == null)
                {
                    if (pt.IsValueType)
                    {
                        return false;
                    }
                }
                else if (!pt.IsInstanceOfType(args[i]) && !(IsNumeric(pt) && IsNumeric(args[i].GetType())))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsNumeric(Type t)
        {
            return t == typeof(int) || t == typeof(long) || t == typeof(float) || t == typeof(double) || t == typeof(short) || t == typeof(byte);
        }

        private static object[] ConvertArgs(ParameterInfo[] ps, object[] args)
        {
            object[] r = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                // Unity picks a Java method by a signature built from the .NET argument types, so
                // a double passed where Java takes an int finds no method. Here any numeric
                // argument fits any numeric parameter and ChangeType converts it: 2.7 sent to an
                // int parameter arrives as 3.
                r[i] = args[i] == null || pt.IsInstanceOfType(args[i]) ? args[i] : System.Convert.ChangeType(args[i], pt);
            }
            return r;
        }

        internal static T Convert<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(value);
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)value.ToString();
            }
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly string m_ClassName;

        public AndroidJavaClass(string className)
            : base(Lookup(className))
        {
            m_ClassName = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(m_Target, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(m_Target, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Convert<T>(GetMember(m_Target, fieldName));
        }
    }
}
