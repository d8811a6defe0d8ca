namespace BelroVio.Sdk.Models.Interfaces
{
    /// <summary>
    /// Interface which indicates that child model could be booked
    /// </summary>
    public interface IBookable : IBackendModel
    {
        /// <summary>
        /// The title of model
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets the image
        /// </summary>
        Image Image { get; set; }
    }
}
