/// <summary>
/// Holds one string, read and written through a pair of Text overloads.
/// </summary>
internal class DocumentRecord
{
    private string text;

    public string Text()
    {
        return text;
    }

    public void Text(string value)
    {
        text = value;
    }
}
