namespace MelriRa.Infrastructure.Crosscutting.Service.LeitorBiometrico
{
    /// <summary>
    /// Hands out the fingerprint reader of the factory set last with SetCurrent.
    /// </summary>
    public static class LeitorBiometricoServiceFactory
    {
        private static ILeitorBiometricoServiceFactory _current;

        public static void SetCurrent(ILeitorBiometricoServiceFactory factory)
        {
            _current = factory;
        }

        public static ILeitorBiometricoService Create()
        {
            return _current.Criar();
        }
    }
}
