/*
 * Combo box setting chosen at server level for how NFS-e batches are sent. The selected value
 * stays a raw number.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Utils.ExtensionMethods;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class TipoEnvioLoteNFSe : ComboBox
    {
        public TipoEnvioLoteNFSe()
        {
            // Its constructor only assigns ByServidor authenticity.
            Autenticidade = AutenticidadeConfiguracao.ByServidor;
        }
    }
}
