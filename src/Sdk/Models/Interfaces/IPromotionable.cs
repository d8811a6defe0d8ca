namespace BelroVio.Sdk.Models.Interfaces
{
    /// <summary>
    /// Interface which indicates that child model is able to be processed by promotion mechanism
    /// </summary>
    public interface IPromotionable : IBackendModel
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
