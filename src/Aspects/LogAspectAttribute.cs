using System;

namespace BelroVio.Aspects
{
    /// <summary>
    /// Names the screen a class stands for in the logs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LogAspectAttribute : Attribute
    {
        public string Name { get; }

        public LogAspectAttribute(string name)
        {
            Name = name;
        }
    }
}
