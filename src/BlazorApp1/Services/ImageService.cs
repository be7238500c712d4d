namespace InterfaceService.Services
{
    public class ImageService : IImageService
    {
        /// <summary>Where the app serves the stored box images.</summary>
        public const string BoxImagePath = "/box-images";

        /// <summary>A data: URL of an upload; empty before any upload.</summary>
        public string DecodeFileBlogPost(byte[] data, string contentType)
        {
            return data == null ? string.Empty : $"data:{contentType};base64,{Convert.ToBase64String(data)}";
        }

        /// <summary>The URL of a stored box image; empty for a box without one.</summary>
        public string DecodeFileBlogUrl(string image)
        {
            return string.IsNullOrEmpty(image) ? string.Empty : $"{BoxImagePath}/{image}";
        }

        public string DecodeFile(byte[] bytes, string contentType, string url)
        {
            return bytes == null ? url : DecodeFileBlogPost(bytes, contentType);
        }
    }
}
