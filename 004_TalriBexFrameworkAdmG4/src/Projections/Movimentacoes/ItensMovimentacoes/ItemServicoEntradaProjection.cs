/*
 * Turns a MovimentacaoItem into a service entry document item. After the constructor, ISS is
 * either set from the item's ISSQN data or created as a default. The history, PIS and COFINS
 * projections then run on the document, which is returned. No stock, IPI or percentage projection
 * runs for services.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Objects.Itens;
using TalriBex.Framework.Services.Dados;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using System;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.ItensMovimentacoes
{
    public static class ItemServicoEntradaProjection
    {
        public static ItemDocumentoEntradaServico CriarItemServicoEntrada(this MovimentacaoItem item, int origemMovimentacao, DateTime dataHoraMovimentacao)
        {
            // The municipality of occurrence comes from ItemIssqn; when ItemIssqn is null, the
            // selected company's IBGE municipality code is used. An item date of DateTime.MinValue
            // falls back to dataHoraMovimentacao.
            var itemDocumentoServico = new ItemDocumentoEntradaServico(item.Quantidade, 3, item.Preco, 3, decimal.Zero, item.DescontoCalculado, decimal.Zero, item.OutrasDespesas,
                item.Frete, item.Seguro, item.Total, item.TotalBruto, item.DataHora != DateTime.MinValue ? item.DataHora : dataHoraMovimentacao, item.Observacao, item.ItemIssqn?.CodigoMunicipioOcorrencia ?? InformacaoPadrao.MunicipioCodigoIbgeEmpresaSelecionada, item.Historico.CodigoProdutoServico, item.Historico.CodigoNcm, ValidarItemCancelado(origemMovimentacao, item.Cancelado),
                item.Observacao, 0, item.CodigoCfop, TipoIndicadorEscalaRelevante.NaoDefinido, string.Empty, string.Empty);

            // The || short-circuits, so TipoTributario is read only when ItemIssqn is not null. A
            // missing or NaoTributado ISSQN gets the default ISS. Any other tax type copies the
            // code, rate, base percentage, base value and amount.
            if (item.ItemIssqn.IsNull() || item.ItemIssqn.TipoTributario == ServiceAdmG4.Types.TributacaoIssqn.NaoTributado)
                itemDocumentoServico.CriarIssPadrao();
            else
                itemDocumentoServico.SetarIss(item.Historico.CodigoProdutoServico, item.ItemIssqn.Percentual, item.ItemIssqn.PercentualBaseCalculo, item.ItemIssqn.ValorBaseCalculo, item.ItemIssqn.Valor);

            HistoricoProdutoServicoProjection.ProjetarHistoricoProdutoServico(itemDocumentoServico, item);
            ItemPisCofinsProjection.ProjetarItemPis(itemDocumentoServico, item.ItemPis);
            ItemPisCofinsProjection.ProjetarItemCofins(itemDocumentoServico, item.ItemCofins);

            return itemDocumentoServico;
        }

        #region Funções Auxiliares

        private static bool ValidarItemCancelado(int origem, bool itemCancelado)
        {
            // Only RetOcorrenciaISS forces the item to not cancelled. Every other origin keeps the
            // item's own flag.
            if (origem == (int)ServiceAdmG4.Types.OrigemMovimentacao.RetOcorrenciaISS)
                return false;

            return itemCancelado;
        }

        #endregion
    }
}
