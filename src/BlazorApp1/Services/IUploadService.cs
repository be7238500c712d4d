namespace InterfaceService.Services
{
    public interface IUploadService
    {
        /// <summary>Stores an image and gives the stored file's name.</summary>
        Task<string> UploadImage(byte[] data, string contentType);
    }
}
