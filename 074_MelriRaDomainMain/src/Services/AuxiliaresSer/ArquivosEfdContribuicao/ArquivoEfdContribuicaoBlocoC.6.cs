/*
 * Supplies small static helpers for building Bloco C of the EFD Contribuições file: key selectors
 * that group items or movements, summarizers that turn a key plus its group into a result tuple,
 * and per-item value extractors. The key and summary methods take the shape of a grouping key
 * selector and result selector, and the extractors are passed as method groups to Sum, Min and
 * Max. PIS and COFINS amounts are read only through IPISCOFINSTributado, and zero stands in
 * whenever that conversion yields null.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Itens;
    using Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
    using Aggregates.MovimentacoesAgg.Saidas;
    using Infrastructure.Crosscutting.Helper;
    using MongoDB.Bson;

    public partial class ArquivoEfdContribuicaoBlocoC
    {
        private static decimal ValorBaseCalculoPis(IItemDocumentoAuxiliar item)
        {
            // The null-conditional plus ?? turns a PIS that HelperObject.To cannot give as
            // IPISCOFINSTributado into a zero base, so sums over mixed items stay defined.
            return HelperObject.To<IPISCOFINSTributado>(item.PIS)?.ValorBaseCalculo ?? decimal.Zero;
        }

        private static decimal ValorPis(IItemDocumentoAuxiliar item)
        {
            return HelperObject.To<IPISCOFINSTributado>(item.PIS)?.Valor ?? decimal.Zero;
        }

        /// <summary>
        /// Items with equal CST code and COFINS rate share one key, and a rate that cannot be read
        /// counts as zero, so those items group with explicit zero-rate items of the same CST.
        /// </summary>
        private static Tuple<int, decimal> ChaveCstAliquotaCofins(IItemDocumentoAuxiliar item)
        {
            return new Tuple<int, decimal>(
                TributacaoArquivoFiscal.CodigoCstPisCofins(item.COFINS, false),
                HelperObject.To<IPISCOFINSTributado>(item.COFINS)?.Percentual ?? decimal.Zero);
        }

        /// <summary>
        /// Returns CST, item total, COFINS base, rate and COFINS value, in that order. Example: two
        /// items with totals 100 and 50, bases 100 and 50 and COFINS 7.60 and 3.80 at rate 7.6 give
        /// (cst, 150, 150, 7.6, 11.40). An empty group sums to zero.
        /// </summary>
        private static Tuple<int, decimal, decimal, decimal, decimal> ResumirCofins(Tuple<int, decimal> chave, IEnumerable<IItemDocumentoAuxiliar> itens)
        {
            // The group is materialized once because it is enumerated by three separate Sum calls.
            var lista = itens.ToArray();
            return new Tuple<int, decimal, decimal, decimal, decimal>(
                chave.Item1,
                lista.Sum(TotalItem),
                lista.Sum(ValorBaseCalculoCofins),
                chave.Item2,
                lista.Sum(ValorCofins));
        }

        private static decimal TotalItem(IItemDocumentoAuxiliar item)
        {
            return item.Total;
        }

        private static decimal ValorBaseCalculoCofins(IItemDocumentoAuxiliar item)
        {
            return HelperObject.To<IPISCOFINSTributado>(item.COFINS)?.ValorBaseCalculo ?? decimal.Zero;
        }

        private static decimal ValorCofins(IItemDocumentoAuxiliar item)
        {
            return HelperObject.To<IPISCOFINSTributado>(item.COFINS)?.Valor ?? decimal.Zero;
        }

        /// <summary>
        /// Movements are keyed by model, SAT manufacturing number and emission day; only the date
        /// part is kept, so every coupon from one device on one day shares a key.
        /// </summary>
        private static Tuple<string, string, DateTime> ChaveCupomSat(Movimentacao movimentacao)
        {
            return new Tuple<string, string, DateTime>(
                HelperObject.To<DocumentoFiscal>(movimentacao).Modelo.Modelo,
                HelperObject.To<CupomFiscalEletronico>(movimentacao).NumeroFabricacaoSat,
                HelperObject.To<CupomFiscalEletronico>(movimentacao).DataHoraEmissao.Date);
        }

        /// <summary>
        /// Min and Max throw on an empty sequence, so the group passed in must hold at least one
        /// movement; the result carries the lowest and highest coupon number in it.
        /// </summary>
        private static Tuple<string, string, DateTime, long, long> ResumirCuponsSat(Tuple<string, string, DateTime> chave, IEnumerable<Movimentacao> movimentacoes)
        {
            // An array is reused as is; any other sequence is copied so Min and Max do not
            // enumerate it twice.
            var lista = movimentacoes as Movimentacao[] ?? movimentacoes.ToArray();
            return new Tuple<string, string, DateTime, long, long>(
                chave.Item1,
                chave.Item2,
                chave.Item3,
                lista.Min(NumeroMovimentacao),
                lista.Max(NumeroMovimentacao));
        }

        private static long NumeroMovimentacao(Movimentacao movimentacao)
        {
            return movimentacao.Numero;
        }

        /// <summary>
        /// Items that match in all seven parts, from CFOP, internal product code, both CSTs and
        /// both rates to the accounting code, fall into one key.
        /// </summary>
        private static Tuple<int, string, int, int, decimal, decimal, string> ChaveItemC170(ItemDocumentoFiscal x)
        {
            return new Tuple<int, string, int, int, decimal, decimal, string>(
                x.OperacaoFiscal.Cfop.Codigo,
                HelperObject.ToStringOrEmpty(x.ProdutoServico.CodigoInterno),
                x.PIS.CstPISCOFINS.Codigo,
                x.COFINS.CstPISCOFINS.Codigo,
                HelperObject.To<IPISCOFINSTributado>(x.PIS)?.Percentual ?? decimal.Zero,
                HelperObject.To<IPISCOFINSTributado>(x.COFINS)?.Percentual ?? decimal.Zero,
                x.ProdutoServico.CodigoContabil);
        }

        private static decimal TotalBrutoItemFiscal(ItemDocumentoFiscal item)
        {
            return item.TotalBruto;
        }

        private static decimal TotalDescontoItemFiscal(ItemDocumentoFiscal item)
        {
            return item.TotalDesconto;
        }

        private static decimal ValorBaseCalculoPisItemFiscal(ItemDocumentoFiscal item)
        {
            return HelperObject.To<IPISCOFINSTributado>(item.PIS)?.ValorBaseCalculo ?? decimal.Zero;
        }

        private static decimal ValorPisItemFiscal(ItemDocumentoFiscal item)
        {
            return HelperObject.To<IPISCOFINSTributado>(item.PIS)?.Valor ?? decimal.Zero;
        }

        private static decimal ValorBaseCalculoCofinsItemFiscal(ItemDocumentoFiscal item)
        {
            return HelperObject.To<IPISCOFINSTributado>(item.COFINS)?.ValorBaseCalculo ?? decimal.Zero;
        }

        private static decimal ValorCofinsItemFiscal(ItemDocumentoFiscal item)
        {
            return HelperObject.To<IPISCOFINSTributado>(item.COFINS)?.Valor ?? decimal.Zero;
        }

        /// <summary>
        /// A document issued by a company other than the emitter is rejected first; otherwise it
        /// qualifies only when its model is one of the five note types listed below.
        /// </summary>
        private static bool DocumentoProprioGeraC100(DocumentoFiscal documento, ObjectId idEmitente)
        {
            if (documento.EmpresaReferencia != idEmitente)
                return false;

            return HelperObject.Is<NotaFiscal>(documento.Modelo)
                || HelperObject.Is<NotaFiscalAvulsa>(documento.Modelo)
                || HelperObject.Is<NotaFiscalProdutor>(documento.Modelo)
                || HelperObject.Is<NotaFiscalEletronica>(documento.Modelo)
                || HelperObject.Is<NotaFiscalConsumidorEletronica>(documento.Modelo);
        }
    }
}
