/*
 * Combo box setting chosen at server level that turns its selected number into the default NFC-e
 * contingency emission type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Utils.ExtensionMethods;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ModalidadeContingenciaPadraoNFCe : ComboBox
    {
        /// <summary>
        /// Valor is cast to int before the comparison. Only 9 gives teOffline; every other number,
        /// for example 1, gives teNormal.
        /// </summary>
        public virtual TipoEmissao TipoEmissao => (int)Valor == 9 ? TipoEmissao.teOffline : TipoEmissao.teNormal;

        public ModalidadeContingenciaPadraoNFCe()
        {
            Autenticidade = AutenticidadeConfiguracao.ByServidor;
        }
    }
}
