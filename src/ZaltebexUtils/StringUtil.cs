using System.IO;
using System.Text.RegularExpressions;

namespace ZaltebexUtils
{
    public static class StringUtil
    {
        private const string RegexSpecialCharacters = "\\[]().*+?{}|^$";
        private const string RegexQuantifiers = "*+?{";

        #region PickValue
        /// <summary>
        /// The first match of the pattern, less the literal text that the pattern puts before and
        /// after its variable part: "title=\"[^\"]+ Manga\"" gives "Blue Harbor" from
        /// "title=\"Blue Harbor Manga\"".
        /// </summary>
        public static string PickValue(this string text, string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
                return string.Empty;
            Match match = Regex.Match(text, pattern);
            if (!match.Success)
                return string.Empty;

            int prefix = 0;
            while (prefix < pattern.Length && RegexSpecialCharacters.IndexOf(pattern[prefix]) < 0)
                prefix++;
            // A character followed by a quantifier is part of the variable part.
            if (prefix > 0 && prefix < pattern.Length && RegexQuantifiers.IndexOf(pattern[prefix]) >= 0)
                prefix--;
            int suffix = 0;
            while (prefix + suffix < pattern.Length && RegexSpecialCharacters.IndexOf(pattern[pattern.Length - 1 - suffix]) < 0)
                suffix++;

            return match.Value.Substring(prefix, match.Value.Length - prefix - suffix);
        }
        #endregion

        #region PickInteger
        /// <summary>
        /// The first whole number in the text, or 0 when there is none.
        /// </summary>
        public static int PickInteger(this string text)
        {
            int value;
            int.TryParse(Regex.Match(text, "[0-9]+").Value, out value);
            return value;
        }
        #endregion

        #region PickURL
        /// <summary>
        /// The value of the first href="..." or src="..." attribute in the text.
        /// </summary>
        public static string PickURL(this string text)
        {
            return Regex.Match(text, "(?:href|src)=\"([^\"]*)\"").Groups[1].Value;
        }
        #endregion

        #region GetFileName
        public static string GetFileName(this string url)
        {
            return url.Substring(url.LastIndexOf('/') + 1);
        }
        #endregion

        #region EliminateInvalidCharacters
        public static string EliminateInvalidCharacters(this string fileName)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(c.ToString(), string.Empty);
            return fileName;
        }
        #endregion

        #region CreateFolder
        public static void CreateFolder(this string folderPath)
        {
            Directory.CreateDirectory(folderPath);
        }
        #endregion

        #region CountOccurences
        public static int CountOccurences(this string text, string value)
        {
            return Regex.Matches(text, Regex.Escape(value)).Count;
        }
        #endregion

        #region IncreaseLastInteger
        /// <summary>
        /// Adds the amount to the last number in the text, keeping its width: ".../005.jpg" with 1
        /// gives ".../006.jpg".
        /// </summary>
        public static string IncreaseLastInteger(this string text, int amount)
        {
            Match match = Regex.Match(text, "[0-9]+", RegexOptions.RightToLeft);
            if (!match.Success)
                return text;
            string number = (long.Parse(match.Value) + amount).ToString().PadLeft(match.Length, '0');
            return text.Substring(0, match.Index) + number + text.Substring(match.Index + match.Length);
        }
        #endregion
    }
}
