namespace YGOVN2.Shared
{
    public class Box
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>Name of the stored image file.</summary>
        public string Image { get; set; }
        /// <summary>Bytes of a newly uploaded image, not yet stored.</summary>
        public byte[] ImageData { get; set; }
        public string ContentType { get; set; }
        public int GameplayTypeId { get; set; }
        public GameplayType GameplayType { get; set; }
        public int BoxTypeId { get; set; }
        public BoxType BoxType { get; set; }
        public List<string> CardListString { get; set; }
        /// <summary>"id:quantity" entries joined by ';', e.g. "12:3;40:1".</summary>
        public string CardStringOnly { get; set; }
        public List<int> CardListInt { get; set; }
        /// <summary>The card ids of CardStringOnly, in order.</summary>
        public List<int> CardList => Entries.Select(e => int.Parse(e[0])).ToList();
        /// <summary>The quantities of CardStringOnly, in the same order as CardList.</summary>
        public List<int> Quantity => Entries.Select(e => int.Parse(e[1])).ToList();

        private IEnumerable<string[]> Entries =>
            (CardStringOnly ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(':'));
    }
}
