// Part of the behaviac runtime stand-in: the mark the exporter puts on generated node classes.
using System;

namespace behaviac
{
    [AttributeUsage(AttributeTargets.Class)]
    public class GeneratedTypeMetaInfoAttribute : Attribute
    {
    }
}
