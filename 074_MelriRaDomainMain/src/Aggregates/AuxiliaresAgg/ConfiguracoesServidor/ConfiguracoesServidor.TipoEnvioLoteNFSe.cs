using MelriRa.Domain.Core.Models;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Enums;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.LojaAgg;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Utils.ExtensionMethods;
using MelriRa.Domain.Main.Aggregates.ContaAgg;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class TipoEnvioLoteNFSe : ComboBox
    {
        public TipoEnvioLoteNFSe()
        {
            Autenticidade = AutenticidadeConfiguracao.ByServidor;
        }
    }
}
