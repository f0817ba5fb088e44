namespace ExcelData
{
    /// <summary>
    /// Localized text keyed by its string id, with one column per language.
    /// </summary>
    public class Data_StringTable : DataBase
    {
        /// <summary>
        /// IDS
        /// </summary>
        [PrimaryKey]
        public string IDS;

        /// <summary>
        /// kr
        /// </summary>
        public string kr;

        /// <summary>
        /// us
        /// </summary>
        public string us;

        /// <summary>
        /// jp
        /// </summary>
        public string jp;

        /// <summary>
        /// ch
        /// </summary>
        public string ch;

        /// <summary>
        /// Language에 맞는 문자열을 반환
        /// </summary>
        /// <param name="lan"></param>
        public string Text(Language lan)
        {
            // Each language returns its own column as it stands, so an unfilled cell does not fall
            // back to another language.
            switch (lan)
            {
                case Language.kr:
                    return kr;
                case Language.us:
                    return us;
                case Language.jp:
                    return jp;
                case Language.ch:
                    return ch;
            }

            // Any language without a case returns an empty string.
            return string.Empty;
        }
    }
}
