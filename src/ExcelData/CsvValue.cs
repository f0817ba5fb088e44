namespace ExcelData
{
    /// <summary>
    /// One cell: the header name of its column and its raw text.
    /// </summary>
    public class CsvValue
    {
        public string _name;
        public string _value;

        public CsvValue(string name, string value)
        {
            _name = name;
            _value = value;
        }
    }
}
