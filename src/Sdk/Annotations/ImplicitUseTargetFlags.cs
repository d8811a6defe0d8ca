/*
 * Default equals Itself (1); WithMembers combines Itself and Members into 3.
 */
namespace BelroVio.Sdk.Annotations
{
    using System;

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,

        Members = 2,
        WithMembers = Itself | Members
    }
}
