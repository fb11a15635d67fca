/*
 * Copies an item's ICMS data onto a product document item, or creates the default percentages when
 * the item has no ICMS. The regime of the selected company decides whether CSOSN or CST codes are
 * sent. It also decides whether the ICMS percentage and value are repeated in two further argument
 * positions.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base
{
    public static class ItemPercentualProjection
    {
        public static void ProjetarItemPercentualProduto(this ItemDocumentoProduto itemDocumentoAuxiliarProduto, MovimentacaoItem item, int origemMovimentacao, int ufCodigoIbgePessoa)
        {
            var itemIcms = item.ItemIcms;

            var itemIcmsUfDestino = item.ItemIcmsUfDestino;

            if (itemIcms.IsNotNull())
            {
                // When RegimeTributarioEmpresaSelecionada is 1, the code and origin come from the
                // Csosn fields. The tenth argument is then Percentual and the twenty-third is
                // Valor. Any other regime uses the Cst fields and zero in both of those positions.
                itemDocumentoAuxiliarProduto.SetarPercentual(
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.CodigoCsosn : itemIcms.CodigoCst,
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.OrigemMercadoriaCsosn : itemIcms.OrigemMercadoriaCst,
                    itemIcms.ModalidadeBaseCalculo.GetNameEnum(),
                    itemIcms.ModalidadeBaseCalculoSt.GetNameEnum(),
                    itemIcms.PercentualBaseIcms,
                    itemIcms.Percentual,
                    itemIcms.PercentualMva,
                    itemIcms.PercentualInterno,
                    itemIcms.PercentualBaseCalculoSt,
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.Percentual : 0.0M,
                    itemIcms.PercentualDiferimento,
                    itemIcmsUfDestino?.PercentualCombatePobrezaUfDestino ?? 0.0M,
                    0.0M,
                    string.Empty,
                    item.CodigoCfop,
                    itemIcms.ValorBaseCalculo,
                    itemIcms.Valor,
                    itemIcms.PercentualBaseCalculoSt,
                    itemIcms.ValorSt,
                    0.0M,
                    itemIcms.ValorDiferimento,
                    itemIcms.PercentualReducao,
                    InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? itemIcms.Valor : 0.0M,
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
