namespace BelroVio.Sdk.Annotations
{
    using System;

    /// <summary>
    /// Marks a value that may be null, so callers should check it before use. It only informs code
    /// analysis; nothing checks it at run time.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property |
        AttributeTargets.Delegate | AttributeTargets.Field | AttributeTargets.Event |
        AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.GenericParameter)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
