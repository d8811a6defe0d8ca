/*
 * Four assertion conditions with fixed values 0 through 3.
 */
namespace BelroVio.Sdk.Annotations
{
    public enum AssertionConditionType
    {
        IS_TRUE = 0,

        IS_FALSE = 1,

        IS_NULL = 2,

        IS_NOT_NULL = 3
    }
}
