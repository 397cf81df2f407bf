/// <summary>
/// What the table maps read their csv rows with: row 0 is the header, cells are split at commas,
/// lists inside a cell at vertical lines, and quotation marks are dropped from text.
/// </summary>
public static class Cst
{
    public const char CSV_SPLIT = ',';

    public const int VALID_DATA_BASE_LINE = 1;

    public const char CSV_VERTICAL_LINE = '|';

    public const string CSV_QUOTATION = "\"";
}
