/*
 * Adds to ConfiguracaoEmail one EmailModelo, ModeloEmailNfe, whose protected setter limits
 * assignment to this class hierarchy.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

    public class ConfiguracaoEmailNfe : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailNfe { get; protected set; }

        public ConfiguracaoEmailNfe() { }
    }
}
