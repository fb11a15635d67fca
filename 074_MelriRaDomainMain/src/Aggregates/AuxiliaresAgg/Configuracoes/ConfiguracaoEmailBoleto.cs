/*
 * Email settings that add a separate boleto template; built only through the parameterless base
 * constructor, so the inherited template starts null.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class ConfiguracaoEmailBoleto : ConfiguracaoEmail
    {
        public virtual EmailModelo ModeloEmailBoleto { get; protected set; }

        public ConfiguracaoEmailBoleto() : base() { }
    }
}
