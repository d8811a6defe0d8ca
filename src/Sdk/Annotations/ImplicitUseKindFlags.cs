/*
 * Bit flags. Default combines Access, Assign and InstantiatedWithFixedConstructorSignature into 7,
 * leaving out InstantiatedNoFixedConstructorSignature (8).
 */
namespace BelroVio.Sdk.Annotations
{
    using System;

    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        Access = 1,

        Assign = 2,

        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8
    }
}
