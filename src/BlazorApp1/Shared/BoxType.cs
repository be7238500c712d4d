/*
 * Holds a box type's id and display name; three types are seeded.
 */
namespace YGOVN2.Shared
{
    public class BoxType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
