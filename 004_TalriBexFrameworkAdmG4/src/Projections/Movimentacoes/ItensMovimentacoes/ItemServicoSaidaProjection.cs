/*
 * Turns a MovimentacaoItem into a service exit document item. ISS is set either from the item's
 * ISSQN data or as a default. The history, PIS and COFINS projections then run on the document,
 * which is returned.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Types;
using System;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemServicoSaidaProjection
    {
        public static ItemDocumentoSaidaServico CriarItemServicoSaida(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao)
        {
            // The municipality falls back to the selected company's IBGE code when ItemIssqn is
            // null, and an item date of DateTime.MinValue falls back to dataHoraMovimentacao. This
            // constructor takes one more decimal after CodigoCfop than the entry service does, and
            // it is passed as zero.
            var itemDocumentoServicoSaida = new ItemDocumentoSaidaServico(item.Quantidade, 3, item.Preco, 3, decimal.Zero, item.DescontoCalculado, decimal.Zero, item.OutrasDespesas,
                item.Frete, item.Seguro, item.Total, item.TotalBruto, item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao, item.Observacao, item.ItemIssqn?.CodigoMunicipioOcorrencia ?? InformacaoPadrao.MunicipioCodigoIbgeEmpresaSelecionada,
                item.Historico.CodigoProdutoServico ,item.Historico.CodigoNcm, ValidarItemCancelado(origemMovimentacao, item.Cancelado), item.Observacao, 0, item.CodigoCfop, decimal.Zero, TipoIndicadorEscalaRelevante.NaoDefinido, string.Empty, string.Empty);

            // TipoTributario is read only after the null check passes. A missing or NaoTributado
            // ISSQN gets CriarIssPadrao. Any other type passes the product/service code and the
            // ISSQN rate, base percentage, base value and amount.
            if (item.ItemIssqn.IsNull() || item.ItemIssqn.TipoTributario == TributacaoIssqn.NaoTributado)
                itemDocumentoServicoSaida.CriarIssPadrao();
            else
                itemDocumentoServicoSaida.SetarIss(item.Historico.CodigoProdutoServico, item.ItemIssqn.Percentual, item.ItemIssqn.PercentualBaseCalculo, item.ItemIssqn.ValorBaseCalculo, item.ItemIssqn.Valor);

            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemDocumentoServicoSaida, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemDocumentoServicoSaida, item.ItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemDocumentoServicoSaida, item.ItemCofins);

            return itemDocumentoServicoSaida;
         }

        #region Funçoes Auxiliares
        private static bool ValidarItemCancelado(int origem, bool itemCancelado)
        {
            // Any int casts to the enum, and undefined values simply fall through to
            // itemCancelado.
            var origemMovimentacao = (OrigemMovimentacao) origem;

            // RetOcorrenciaICMSSt and RetOcorrenciaPisCofinsSt clear the cancelled flag, the same
            // rule as in the product exit projection. For example, Cancelado true with
            // RetOcorrenciaISS stays true here.
            if (origemMovimentacao == OrigemMovimentacao.RetOcorrenciaICMSSt || origemMovimentacao == OrigemMovimentacao.RetOcorrenciaPisCofinsSt)
                return false;

            return itemCancelado;
        }
        #endregion

    }
}
