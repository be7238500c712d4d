/*
 * Pairs the box being added or edited with its card list; BoxService reads only Box.
 */
namespace YGOVN2.Shared
{
    public class ManageBoxModel
    {
        public Box Box { get; set; }
        public List<Card> CardList { get; set; }
    }
}
