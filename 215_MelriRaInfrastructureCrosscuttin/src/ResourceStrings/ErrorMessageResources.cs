namespace ResourceStrings
{
    /// <summary>
    /// The registry service's error messages. Their texts are kept out of the source (none is in
    /// the first commit) and none is written here: each accessor gives its message's name.
    /// </summary>
    public static class ErrorMessageResources
    {
        public static string GetErrorCreatingRecord() => "ErrorCreatingRecord";

        public static string GetInvalidRecord() => "InvalidRecord";
    }
}
