namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// REG codes of the block 1 records that name them through this class.
    /// </summary>
    public static class RegistrosSped
    {
        public const string Registro1310 = "1310";
        public const string Registro1320 = "1320";
        public const string Registro1350 = "1350";
        public const string Registro1360 = "1360";
        public const string Registro1370 = "1370";
        public const string Registro1400 = "1400";
        public const string Registro1601 = "1601";
    }
}
