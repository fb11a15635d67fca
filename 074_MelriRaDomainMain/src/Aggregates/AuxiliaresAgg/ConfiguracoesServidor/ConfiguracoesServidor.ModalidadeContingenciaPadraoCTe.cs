/*
 * Combo box setting chosen at server level that turns its selected number into the default CTe
 * contingency emission type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Utils.ExtensionMethods;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ModalidadeContingenciaPadraoCTe : ComboBox
    {
        /// <summary>
        /// Only 8 maps to teSVCSP; any other Valor, for example 7, yields teSVCRS. The property is
        /// virtual, so a subclass may change the mapping.
        /// </summary>
        public virtual TipoEmissao TipoEmissao => Valor == 8 ? TipoEmissao.teSVCSP : TipoEmissao.teSVCRS;

        public ModalidadeContingenciaPadraoCTe()
        {
            // Marks this setting as ByServidor; instances built by other means keep the base
            // default.
            Autenticidade = AutenticidadeConfiguracao.ByServidor;
        }
    }
}
