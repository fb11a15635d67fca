/*
 * Adds to ConfiguracaoEmail one EmailModelo, ModeloEmailNfse, whose protected setter limits
 * assignment to this class hierarchy.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

    public class ConfiguracaoEmailNfse : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailNfse { get; protected set; }

        public ConfiguracaoEmailNfse() { }
    }
}
