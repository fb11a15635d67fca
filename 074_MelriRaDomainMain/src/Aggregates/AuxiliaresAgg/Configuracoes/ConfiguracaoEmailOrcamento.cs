/*
 * Adds to ConfiguracaoEmail one EmailModelo, ModeloEmailOrcamento, which is virtual and settable
 * only inside this class or subclasses.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

    public class ConfiguracaoEmailOrcamento : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailOrcamento { get; protected set; }

        public ConfiguracaoEmailOrcamento() { }
    }
}
