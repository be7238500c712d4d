namespace YGOVN2.Shared.Extension
{
    public static class ImageExtension
    {
        /// <summary>Where card images are served; the app's wwwroot/cards stands in for the image host.</summary>
        public const string CardImageRoot = "/cards/";

        public static string GetCDNLink(string image)
        {
            return CardImageRoot + image;
        }
    }
}
