using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes
{
    /// <summary>
    /// Creates the requested version object once, on construction, and exposes that single instance
    /// through Versao.
    /// </summary>
    public class SpedFiscalFactory<T> : ISpedFiscalFactory<T> where T : new()
    {
        public SpedFiscalFactory()
        {
            Versao = new T();
        }

        public T Versao { get; }
    }
}
