namespace BelroVio.Sdk.Annotations
{
    using System;

    /// <summary>
    /// Marks the method that raises PropertyChanged. ParameterName names the parameter that carries
    /// the property name, and is null when the constructor without arguments is used.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }
}
