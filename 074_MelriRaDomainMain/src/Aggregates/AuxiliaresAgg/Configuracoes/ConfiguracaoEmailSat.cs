/*
 * Adds to ConfiguracaoEmail one EmailModelo, ModeloEmailSat, whose protected setter limits
 * assignment to this class hierarchy.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

    public class ConfiguracaoEmailSat : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailSat { get; protected set; }

        public ConfiguracaoEmailSat() { }
    }
}
