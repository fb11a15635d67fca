/*
 * Email settings that add a separate template for inadimplente billing; the parameterless base
 * constructor leaves the inherited template null.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;


namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class ConfiguracaoEmailCobrancaInadimplente : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailCobrancaInadimplente { get; protected set; }

        public ConfiguracaoEmailCobrancaInadimplente() : base() { }
    }
}
