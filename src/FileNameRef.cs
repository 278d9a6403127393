/// <summary>
/// Static slot for the last picked file path, written by both the family and the text-file pickers.
/// </summary>
public static class FileNameRef
{
    private static string fileNameRef_;

    public static string fileNameRef
    {
        get { return fileNameRef_; }
        set { fileNameRef_ = value; }
    }
}
