/*
 * Converts a Movimentacao into a VendaGalsazaPro sale record. Header fields come from the movement
 * and its history entries, and items come from its non-cancelled items. Cancellation data is added
 * when the caller flags the sale as cancelled. The seller code for each item is resolved by a
 * delegate the caller supplies, with a fallback reference for items that have none. Any exception
 * is logged through GalsazaProLog and turned into a null result, so callers must check for null.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiGalsazaPro;
using MelriRa.Infrastructure.Crosscutting.Service.ApiGalsazaPro.Classes;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.GalsazaProProjection
{
    public static class MovimentacaoGalsazaProProjection
    {

        /// <summary>
        /// The format has a literal T between date and time, whole seconds and no time-zone offset,
        /// and it is used for every date sent in the sale.
        /// </summary>
        private const string FormatoData = "yyyy-MM-dd'T'HH:mm:ss";

        public static VendaGalsazaPro MorfarParaGalsazaPro(this Movimentacao movimentacao, string cnpjEmpresa, bool cancelada, ObjectId fallbackVendedorReferencia, Func<ObjectId, string> obterCodigoVendedor)
        {
            try
            {
                // NumeroCupomFiscal is set only for a NotaFiscalConsumidorEletronica and NumeroNfe
                // only for a NotaFiscalEletronicaSaida; other movement types leave both null. The
                // operator name is taken from the first history entry, and the finish time from
                // the last one.
                var venda = new VendaGalsazaPro
                {
                    IdVenda = movimentacao.Numero,
                    Cnpj = cnpjEmpresa,
                    TotalVenda = movimentacao.Total,
                    DataHoraEmissaoVenda = movimentacao.DataHoraEmissao.ToString(FormatoData),
                    DataHoraFinalizacaoVenda = ObterDataFinalizacao(movimentacao).ToString(FormatoData),
                    DocumentoCancelado = cancelada,
                    NumeroCupomFiscal = movimentacao is NotaFiscalConsumidorEletronica ? movimentacao.Numero.ToString() : null,
                    NumeroNfe = movimentacao is NotaFiscalEletronicaSaida ? movimentacao.Numero.ToString() : null,
                    NomeOperadorCaixa = movimentacao.Historicos.FirstOrDefault()?.NomeUsuario,
                    Itens = movimentacao.Itens
                        .Where(x => !x.Cancelado)
                        .Select(i => MorfarItem(i, fallbackVendedorReferencia, obterCodigoVendedor))
                        .ToList()
                };
                // The cancellation fields stay unset unless cancelada is true and some history
                // entry has the Cancelado situation. LastOrDefault picks the latest such entry in
                // list order.
                if (cancelada)
                {
                    var historicoCancelamento = movimentacao.Historicos.LastOrDefault(h => h.SituacaoMovimentacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado>());
                    if (historicoCancelamento != null)
                    {
                        venda.DataHoraCancelamento = historicoCancelamento.DataHora.ToString(FormatoData);
                        venda.JustificativaCancelamento = historicoCancelamento.Observacao;
                    }
                }
                return venda;
            }
            catch (Exception ex)
            {
                // The conversion failure is only logged; returning null lets a caller skip this
                // movement and go on with the rest.
                GalsazaProLog.CriarLog($"Erro ao converter movimentacao {movimentacao.Id}: {ex.Message}", true);
                return null;
            }
        }

        /// <summary>
        /// With an empty history the emission time is reused, so a sale without history reports
        /// equal emission and finish times.
        /// </summary>
        private static DateTime ObterDataFinalizacao(Movimentacao movimentacao)
        {
            var ultimoHistorico = movimentacao.Historicos.LastOrDefault();
            return ultimoHistorico != null ? ultimoHistorico.DataHora : movimentacao.DataHoraEmissao;
        }

        /// <summary>
        /// The item's own VendedorReferencia wins, and the fallback is used only when it is default
        /// or empty. The delegate's result is passed on unchanged, even when it is null.
        /// </summary>
        private static string ObterCodigoVendedor(IItem item, ObjectId fallbackVendedorReferencia, Func<ObjectId, string> obterCodigoVendedor)
        {
            var referenciaVendedor = item.VendedorReferencia.IsDefaultOrEmpty() ? fallbackVendedorReferencia : item.VendedorReferencia;
            return obterCodigoVendedor(referenciaVendedor);
        }

        /// <summary>
        /// NomeVendedor becomes an empty string when the item is not an IItemSaidaProduto or has no
        /// Vendedor. CodigoBarra, by contrast, becomes null when the product is not a
        /// ProdutoHistorico.
        /// </summary>
        private static ItemVendaGalsazaPro MorfarItem(IItem item, ObjectId fallbackVendedorReferencia, Func<ObjectId, string> obterCodigoVendedor)
        {
            var saida = item as IItemSaidaProduto;
            var historicoProduto = item.ProdutoServico as ProdutoHistorico;
            return new ItemVendaGalsazaPro
            {
                DescricaoProduto = item.ProdutoServico.Descricao,
                QuantidadeVendida = item.Quantidade,
                PrecoUnitario = item.PrecoUnitario,
                IdProduto = item.ProdutoServico.CodigoInterno,
                CodigoVendedor = ObterCodigoVendedor(item, fallbackVendedorReferencia, obterCodigoVendedor),
                NomeVendedor = saida?.Vendedor != null ? saida.Vendedor.Nome : string.Empty,
                CodigoBarra = historicoProduto != null ? historicoProduto.CodigoBarras : null
            };
        }
    }
}
