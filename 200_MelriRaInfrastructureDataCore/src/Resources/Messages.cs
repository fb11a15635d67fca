namespace MelriRa.Infrastructure.Data.Core.Resources
{
    /// <summary>
    /// Messages of the repositories; exception_Duplicado takes the field whose value repeats.
    /// </summary>
    public static class Messages
    {
        public static string exception_Duplicado => "Já existe um registro com o mesmo valor em {0}.";
    }
}
