namespace MelriRa.Infrastructure.Crosscutting.Util
{
    /// <summary>
    /// The developers' test environment, in which a test CNPJ skips the licence check and the
    /// fiscal code simulates failures around a transmission. Nothing in this build turns it on:
    /// it stays off, so the licence check stays in force and no failure is simulated.
    /// </summary>
    public static class AmbienteTeste
    {
        public static bool IsValid => false;

        /// <summary>
        /// Whether to fail a transmission before its XML is sent; only in the test environment.
        /// </summary>
        public static bool SimularErroAntesEnvioXml() => IsValid;

        /// <summary>
        /// Whether to fail a transmission after its XML is sent; only in the test environment.
        /// </summary>
        public static bool SimularErroAposEnvioXml() => IsValid;
    }
}
