/*
 * Sets the Icms percentages and values of a product item from item.Icms, or calls
 * CriarPercentualPadrao when the item has no Icms. Most arguments pass through unchanged. Two of
 * them depend on RegimeTributarioEmpresaSelecionada, read from InformacaoPadrao. A few are fixed
 * at zero or an empty string.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Icms;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;

namespace TalriBex.FrameworkDfe.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPercentualProjection
    {
        public static void ProjetarItemPercentualProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto,
            MovimentacaoItem item, int origemMovimentacao, int ufCodigoIbgePessoa)
        {
            IItemIcms itemIcms = item.Icms;
            if (itemIcms.IsNotNull())
            {
                // When RegimeTributarioEmpresaSelecionada is 1, PercentualIcms is passed a second
                // time in the tenth slot, and Valor is passed again near the end; any other regime
                // puts zero in both. Cfop comes from the item rather than from Icms. The origin
                // and ufCodigoIbgePessoa close the list.
                itemDocumentoAuxiliarProduto.SetarPercentual(itemIcms.CodigoSituacaoTributaria,
                    itemIcms.CodigoOrigemMercadoria,
                    itemIcms.ModalidadeBaseCalculo.GetNameEnum(),
                    itemIcms.ModalidadeBaseCalculoSt.GetNameEnum(),
                    itemIcms.PercentualBaseCalculo,
                    itemIcms.PercentualIcms,
                    itemIcms.PercentualMva,
                    itemIcms.PercentualInterno,
                    itemIcms.PercentualBaseCalculoSt,
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.PercentualIcms : decimal.Zero,
                    itemIcms.PercentualDiferimento,
                    itemIcms.PercentualFundoCombatePobreza,
                    itemIcms.PercentualFundoCombatePobrezaSt,
                    string.Empty,
                    item.Cfop,
                    itemIcms.ValorBaseDeCalculo,
                    itemIcms.Valor,
                    itemIcms.PercentualBaseCalculoSt,
                    itemIcms.ValorSt,
                    percentualPautaCmpf: decimal.Zero,
                    itemIcms.ValorDiferimento,
                    itemIcms.PercentualReducaoBaseCalculo,
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.Valor : decimal.Zero,
                    origemMovimentacao,
                    ufCodigoIbgePessoa
                );
            }
            else
            {
                // Reached only for a null Icms, so no Icms value is read on this path.
                itemDocumentoAuxiliarProduto.CriarPercentualPadrao();
            }
        }
    }
}
