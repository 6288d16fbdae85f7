using System.Resources;

namespace App
{
    /// <summary>
    /// The program's string table (Strings.resx).
    /// </summary>
    public static class Strings
    {
        private static readonly ResourceManager strings = new ResourceManager("PrivoVex.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// The text of a string key.
        /// </summary>
        public static string GetString(string key)
        {
            return strings.GetString(key);
        }
    }
}
