/*
 * Fills an item's ICMS data from MovimentacaoItem.ItemIcms, falling back to CriarPercentualPadrao
 * when there is none. The CFOP comes from the item rather than the ICMS record, and several slots
 * are fixed at zero or empty.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPercentualProjection
    {
        public static void ProjetarItemPercentualProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, MovimentacaoItem item, int origemMovimentacao, int ufCodigoIbgePessoa)
        {
            var itemIcms = item.ItemIcms;

            // A null ICMS record is handled as ordinary input by taking the default branch.
            if (itemIcms.IsNotNull())
            {
                itemDocumentoAuxiliarProduto.SetarPercentual(
                    itemIcms.CodigoSituacaoTributaria,
                    itemIcms.OrigemMercadoria,
                    itemIcms.ModalidadeBaseCalculo.GetNameEnum(),
                    itemIcms.ModalidadeBaseCalculoSt.GetNameEnum(),
                    itemIcms.PercentualBaseIcms,
                    itemIcms.Percentual,
                    itemIcms.PercentualMva,
                    0M,
                    itemIcms.PercentualBaseCalculoSt,
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.Percentual : 0,
                    itemIcms.PercentualDiferimento,
                    0M,
                    0M,
                    string.Empty,
                    item.CodigoCfop,
                    itemIcms.ValorBaseCalculo,
                    itemIcms.Valor,
                    itemIcms.PercentualBaseCalculoSt,
                    itemIcms.ValorSt,
                    0M,
                    itemIcms.ValorDiferimento,
                    0M,
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.Valor : 0,
                    origemMovimentacao,
                    ufCodigoIbgePessoa);
            }
            else
            {
                itemDocumentoAuxiliarProduto.CriarPercentualPadrao();
            }
        }
    }
}
