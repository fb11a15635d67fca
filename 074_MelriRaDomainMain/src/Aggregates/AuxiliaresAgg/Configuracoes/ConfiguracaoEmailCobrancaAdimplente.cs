/*
 * Email settings that add a separate template for adimplente billing; the parameterless base
 * constructor leaves the inherited template null.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class ConfiguracaoEmailCobrancaAdimplente : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailCobrancaAdimplente { get; protected set; }

        public ConfiguracaoEmailCobrancaAdimplente() : base() { }
    }
}
