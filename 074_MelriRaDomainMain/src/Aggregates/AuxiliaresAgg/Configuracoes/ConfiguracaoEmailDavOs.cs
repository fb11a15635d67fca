/*
 * Adds to ConfiguracaoEmail one EmailModelo reference, ModeloEmailDavOs, which only this class or
 * its subclasses can set.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

    public class ConfiguracaoEmailDavOs : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailDavOs { get; protected set; }

        public ConfiguracaoEmailDavOs() { }
    }
}
