namespace YGOVN2.Shared
{
    public class Card
    {
        public int CardId { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        /// <summary>How many of this card a box holds; set by the page, not stored.</summary>
        public int Quantity { get; set; }
        public byte[] ByteArray { get; set; }
        public string ContentType { get; set; }
        public string Card_Image_Url { get; set; }
    }
}
