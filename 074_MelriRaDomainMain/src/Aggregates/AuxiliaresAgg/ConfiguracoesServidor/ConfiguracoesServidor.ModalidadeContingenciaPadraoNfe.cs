/*
 * Combo box setting chosen at server level that turns its selected number into the default NF-e
 * contingency emission type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Utils.ExtensionMethods;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ModalidadeContingenciaPadraoNfe : ComboBox
    {
        /// <summary>
        /// Only 6 maps to teSCAN; every other Valor, for example 7, falls back to teSVCRS.
        /// </summary>
        public virtual TipoEmissao TipoEmissao => (int)Valor == 6 ? TipoEmissao.teSCAN : TipoEmissao.teSVCRS;

        public ModalidadeContingenciaPadraoNfe()
        {
            Autenticidade = AutenticidadeConfiguracao.ByServidor;
        }
    }
}
