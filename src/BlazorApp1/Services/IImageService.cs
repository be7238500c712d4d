/*
 * Declares how uploaded bytes or stored file names become image URLs for the page.
 */
namespace InterfaceService.Services
{
    public interface IImageService
    {
        string DecodeFileBlogPost(byte[] data, string contentType);
        string DecodeFileBlogUrl(string image);
        string DecodeFile(byte[] bytes, string contentType, string url);
    }
}
