namespace YGOVN2.Shared
{
    public class GameplayType
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>A slug containing "rush-duel" marks the rush-duel game.</summary>
        public string Slug { get; set; }
    }
}
