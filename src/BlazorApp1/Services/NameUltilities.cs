using System.Text.RegularExpressions;

namespace InterfaceService.Services
{
    public static class NameUltilities
    {
        /// <summary>Trims a card name and folds runs of white space into one space.</summary>
        public static string FixName(string name)
        {
            return Regex.Replace(name.Trim(), @"\s+", " ");
        }
    }
}
