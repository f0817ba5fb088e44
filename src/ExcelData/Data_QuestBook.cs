namespace ExcelData
{
    /// <summary>
    /// Book quest; UnhiddenId is a secondary key, and BookType is read in parallel with BookId by
    /// index.
    /// </summary>
    public class Data_QuestBook : Data_QuestBase
    {
        /// <summary>
        /// UnhiddenBookType
        /// </summary>
        public BookType UnhiddenBookType;

        /// <summary>
        /// UnhiddenId
        /// </summary>
        [SecondaryKey]
        public int UnhiddenId;

        /// <summary>
        /// BookType
        /// </summary>
        public BookType[] BookType;

        /// <summary>
        /// BookId
        /// </summary>
        public int[] BookId;
    }
}
