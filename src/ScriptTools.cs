/*
 * Makes sure a GameObject carries a component of a given type, then fills that component's
 * Component-typed fields whose names start with "b_" from descendants that have the same name. For
 * each match, the node's component of the field's type is assigned; when the node lacks one, it is
 * added and then bound in turn from the node's own subtree using public fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 对Unity类的一些实用方法
/// </summary>
public class ScriptTools
{
    /// <summary>
    /// 自动绑定对象和脚本
    /// </summary>    
    public static UnityEngine.Component AutoBindScriptAndField(UnityEngine.GameObject obj, Type t, bool isPublic=false)
    {
        //1. 在自身或者子孙加添加脚本组件
        UnityEngine.Component component = obj.GetComponent(t);
        if (component == null)
        {
            component = obj.AddComponent(t);
        }

        //2.遍历所有子孙结点
        UnityEngine.Component[] bindings = obj.GetComponentsInChildren(typeof(UnityEngine.Transform), true);
        // Includes obj itself and inactive children; when names repeat, the first Transform in the
        // returned order wins.
        Dictionary<string, UnityEngine.Component> dic = new Dictionary<string, UnityEngine.Component>(bindings.Length);
        for (int i = 0; i < bindings.Length; i++)
        {
            if (!dic.ContainsKey(bindings[i].name))
            {
                dic.Add(bindings[i].name, bindings[i]);
            }
        }

        // 3.遍历全部成员变量
        BindingFlags BindingAttr = isPublic ? BindingFlags.Public | BindingFlags.Instance : BindingFlags.NonPublic | BindingFlags.Instance;
        // Selects either public or non-public instance fields, never both.
        FieldInfo[] fields = t.GetFields(BindingAttr);
        FieldInfo field = null;
        for (int i = 0; i < fields.Length; i++)
        {
            field = fields[i];
            // The node name must equal the whole field name, so a field b_Icon needs a child named
            // b_Icon; fields typed exactly as Component fail IsSubclassOf and are skipped.
            if (field != null && !field.IsDefined(typeof(HideInInspector), false) && field.FieldType.IsSubclassOf(typeof(UnityEngine.Component)) && field.Name.StartsWith("b_"))
            {
                UnityEngine.Component bindingObj = null;
                if (dic.TryGetValue(field.Name, out bindingObj))
                {
                    UnityEngine.Component c = bindingObj.GetComponent(field.FieldType);
                    //如果组件不存在,则为其添加要绑定的组件类型
                    if (c == null)
                    {
                        c = AutoBindScriptAndField(bindingObj.gameObject, field.FieldType, true);
                    }
                    //4.将组件绑定到变量上
                    field.SetValue(component, c);
                }
                else
                {
                    // An unmatched field is logged and left unchanged.
                    Debug.LogError("AutoBind failed " + t.ToString() +" "+ field.Name);
                }
            }
        }

        return component;
    }    
}
