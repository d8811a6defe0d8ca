using System;
using BelroVio.Utils.Enums;

namespace BelroVio.Aspects
{
    /// <summary>
    /// Tells what a screen keeps, such as whether it enters the history.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ScreenDataAttribute : Attribute
    {
        public ScreenDataEnum Data { get; set; }
    }
}
