/*
 * Every backend model exposes a settable string Id and ModelType.
 */
namespace BelroVio.Sdk.Models.Interfaces
{
    public interface IBackendModel
    {
        string ModelType { get; set; }
        string Id { get; set; }
    }
}
