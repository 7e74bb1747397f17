using System;

/// <summary>
/// Marks methods whose time the profiler measures.
/// </summary>
public static class CodeProfiler
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property)]
    public class Profile : Attribute
    {
    }
}
