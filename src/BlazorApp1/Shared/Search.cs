/*
 * Holds one search string for a form to bind.
 */
namespace YGOVN2.Shared
{
    public class Search
    {
        public string SearchString { get; set; }
    }
}
