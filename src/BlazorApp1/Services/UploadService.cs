namespace InterfaceService.Services
{
    /// <summary>Stores box images in a folder that the app serves (it stands in for the site's image storage).</summary>
    public class UploadService : IUploadService
    {
        private readonly string _folder;

        public UploadService(string folder)
        {
            _folder = folder;
        }

        public async Task<string> UploadImage(byte[] data, string contentType)
        {
            // "image/png" gives ".png", "image/svg+xml" gives ".svg".
            string name = $"{Guid.NewGuid():N}.{contentType.Split('/').Last().Split('+')[0]}";
            await File.WriteAllBytesAsync(Path.Combine(_folder, name), data);
            return name;
        }
    }
}
