/*
 * Turns fiscal documents into SINTEGRA type 61 and 61R summary records and attaches them to the
 * Registro10 held by the given SintegraDefault. Both public methods first drop documents whose
 * situation code is 4 or 12. GerarRegistro61 expands each remaining document into one builder per
 * non-cancelled item, then merges the builders into one record per date, model, series, rate and
 * concluded flag. GerarRegistro61R instead sums items per product code and rate. Both take each
 * item's tax split from BaseCalculoIcms, which reads product ICMS or service ISS data into the
 * same ValoresIcms shape.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;

    public static class ArquivoSintegraRegistro61
    {
        /// <summary>
        /// The two flags only matter for concluded groups: they decide how exempt amounts are split
        /// between IsentaOuNaoTributadas and Outras.
        /// </summary>
        public static void GerarRegistro61(this IEnumerable<DocumentoFiscal> documentoFiscais, SintegraDefault sintegra, bool simplesNacional, bool gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61)
        {
            var notasFiscais = documentoFiscais
                .Where(x => x.Situacao.Codigo != 4 
                            && x.Situacao.Codigo != 12);

            var registros61Builder = new List<Registro61Builder>();

            foreach (var notaFiscalConsumidor in notasFiscais)
            {
                // Cancelled items are skipped here, so they add no builder and no product
                // reference to the output.
                var itensNotaFiscalConsumidor = notaFiscalConsumidor.Itens
                    .OfType<IItemDocumentoFiscal>()
                    .Where(itemNota => !itemNota.Cancelado);

                // Each builder copies its header fields from the parent document. BaseCalculoIcms
                // is evaluated again for every tax field it supplies.
                registros61Builder.AddRange(itensNotaFiscalConsumidor
                    .Select(itemDocumentoFiscal =>
                        Registro61Builder.Criar()
                            .ComDataEmissao(notaFiscalConsumidor.DataHoraEmissao)
                            .ComConcluido(HelperObject.Is<Concluido>(notaFiscalConsumidor.Situacao))
                            .ComModelo(notaFiscalConsumidor.Modelo.Modelo)
                            .ComSerie(notaFiscalConsumidor.Serie)
                            .ComNumero(notaFiscalConsumidor.Numero)
                            .ComValorTotal(itemDocumentoFiscal.Total)
                            .ComBaseDeCalculoIcms(itemDocumentoFiscal.BaseCalculoIcms().BaseCalculo)
                            .ComValorDoIcms(itemDocumentoFiscal.BaseCalculoIcms().ValorIcms)
                            .ComCfop(itemDocumentoFiscal.OperacaoFiscal.Cfop.Codigo)
                            .ComIsentaOuNaoTributadas(itemDocumentoFiscal.BaseCalculoIcms().IsentasNaoTributadas)
                            .ComOutras(itemDocumentoFiscal.BaseCalculoIcms().Outras)
                            .ComAliquota(itemDocumentoFiscal.BaseCalculoIcms().Aliquota)
                            .ComProdutoServicoEmpresaReferencia(itemDocumentoFiscal.ProdutoServicoEmpresaReferencia.ToString())));
            }

            // Groups are handled concurrently, so the order in which records and product
            // references reach Registro10 is not set by this code. Documents differing only in
            // number share a group and collapse into one number range.
            Parallel.ForEach(registros61Builder.GroupBy(x => new { x.DataEmissao, x.Modelo, x.Serie, x.Aliquota, x.Concluido }).ToListEmptyWhenNull(), item =>
                               {
                                   // The record is created and filled first, then added to
                                   // Registro10 once all its fields are set.
                                   var registro61 = sintegra.Registro10.CriarRegistro61();
                                    
                                   registro61.DataDeEmissao = item.Key.DataEmissao;
                                   registro61.Modelo = item.Key.Modelo;
                                   registro61.Serie = item.Key.Serie;
                                   // Only the smallest and largest number are kept. Gaps between
                                   // them are not recorded.
                                   registro61.NumeroInicialDeOrdem = item.Min(x => x.Numero);
                                   registro61.NumeroFinalDeOrdem = item.Max(x => x.Numero);
                                   // A group that is not concluded still produces a record with
                                   // its number range, but every amount and the rate are zero. For
                                   // example, items of 50 and 70 give 120 when concluded and 0
                                   // otherwise.
                                   registro61.ValorTotal = item.Key.Concluido ? item.Sum(x => x.ValorTotal) : decimal.Zero;
                                   registro61.BaseDeCalculoIcms = item.Key.Concluido ? item.Sum(x => x.BaseDeCalculoIcms) : decimal.Zero;
                                   registro61.ValorDoIcms = item.Key.Concluido ? item.Sum(x => x.ValorDoIcms) : decimal.Zero;
                                   // There are three cases for concluded groups. Outside Simples
                                   // Nacional, exempt amounts are summed as they are. Under
                                   // Simples Nacional with the flag set, only items whose CFOP is
                                   // not 5405 count. With the flag clear, the result is zero. For
                                   // example, exempt items of 10 (CFOP 5102) and 30 (CFOP 5405)
                                   // give 10 with the flag and 0 without it.
                                   registro61.IsentaOuNaoTributadas = item.Key.Concluido ? (simplesNacional ? gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 ? item.Where(x=>!x.Cfop.Equals(5405)).Sum(x => x.IsentaOuNaoTributadas) : decimal.Zero : item.Sum(x => x.IsentaOuNaoTributadas)) : decimal.Zero;
                                   // This mirrors the line above. Under Simples Nacional, Outras
                                   // is filled from the exempt amounts instead of the Outras
                                   // field. With the flag set, only CFOP 5405 items count (30 in
                                   // the example above). With it clear, all items count (40).
                                   // Outside Simples Nacional it sums Outras.
                                   registro61.Outras = item.Key.Concluido ? (simplesNacional ? gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 ? item.Where(x=>x.Cfop.Equals(5405)).Sum(x => x.IsentaOuNaoTributadas) : item.Sum(x => x.IsentaOuNaoTributadas) : item.Sum(x => x.Outras)) : decimal.Zero;
                                   registro61.Aliquota = item.Key.Concluido ? item.Key.Aliquota : decimal.Zero;
                                   sintegra.Registro10.AdicionarRegistro61(registro61);

                                   // Every item in the group, including repeats of the same
                                   // product, is passed on as a product reference.
                                   foreach (var refProduto in item)
                                   {
                                       sintegra.Registro10.AdicionarProdutoServicoEmpresaReferencia(refProduto.ProdutoServicoEmpresaReferencia);
                                   }
                               });
        }

        /// <summary>
        /// Unlike GerarRegistro61, this does not filter out cancelled items, and it applies no
        /// concluded-situation rule to the sums.
        /// </summary>
        public static void GerarRegistro61R(this IEnumerable<DocumentoFiscal> documentoFiscais, SintegraDefault sintegra)
        {
            var notasFiscais = documentoFiscais.Where(x => x.Situacao.Codigo != 4 && x.Situacao.Codigo != 12);

            // The key combines the product's internal code with the item's rate, so one product
            // sold at two rates yields two 61R records.
            Parallel.ForEach(notasFiscais.SelectMany(x => x.Itens).GroupBy(item => new { Codigo = item.ProdutoServico.CodigoInterno, Aliquota = HelperObject.To<IItemDocumentoFiscal>(item).BaseCalculoIcms().Aliquota }).ToListEmptyWhenNull(), item =>
                   {
                       var registro61R = sintegra.Registro10.CriarRegistro61R();
                       
                                // The month and year come from the period's final date, not from
                                // the documents.
                                registro61R.MesEAnoDeEmissao = sintegra.Registro10.DataFinal;
                                registro61R.CodigoDoProduto = item.Key.Codigo;
                                registro61R.ValorBrutoDoProduto = item.Sum(x => x.TotalBruto);
                                registro61R.AliquotaDoProduto = item.Key.Aliquota;
                                registro61R.Quantidade = item.Sum(x => x.Quantidade);
                                // Each BaseDeCalculoIcms value comes from BaseCalculoIcms, so
                                // service items contribute their ISS base here.
                                registro61R.BaseDeCalculoIcms = item.Sum(x => HelperObject.To<IItemDocumentoFiscal>(x).BaseCalculoIcms().BaseCalculo);

                       sintegra.Registro10.AdicionarRegistro61R(registro61R);
                   });
        }

        /// <summary>
        /// Products and services each write valores through their own callback. If neither callback
        /// assigns it, the default struct is returned, with all five amounts zero.
        /// </summary>
        private static ValoresIcms BaseCalculoIcms(this object a)
        {
            var valores = default(ValoresIcms);

            HelperObject.ToDo<IItemDocumentoFiscalProduto>(a, i =>
                {
                    // A taxed percentage supplies the rate, base and tax value. Exempt and other
                    // amounts stay zero.
                    if (HelperObject.Is<IPercentualTributado>(i.Percentual))
                    {
                        var percentualTributado = HelperObject.To<IPercentualTributado>(i.Percentual);
                        valores = new ValoresIcms(percentualTributado.PercentualIcms,
                                                  percentualTributado.ValorBaseCalculo,
                                                  percentualTributado.Valor,
                                                  decimal.Zero,
                                                  decimal.Zero);
                        return;
                    }

                    // Items that are non-taxed, or whose tax situation code is 500, put their
                    // whole net total under exempt. Any other untaxed item puts it under other.
                    valores = HelperObject.Is<IPercentualNaoTributado>(i.Percentual) || i.Percentual.SituacaoTributaria.Codigo == 500 ?
                              new ValoresIcms(decimal.Zero, decimal.Zero, decimal.Zero, i.TotalLiquido, decimal.Zero) :
                              new ValoresIcms(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, i.TotalLiquido);
                });

            HelperObject.ToDo<IItemDocumentoFiscalServico>(a, i =>
                {
                    // Normal ISS fills the rate, base and tax slots, so service tax flows into the
                    // record's ICMS fields.
                    if (HelperObject.Is<IISSNormal>(i.ISS))
                    {
                        var _i = HelperObject.To<IISSNormal>(i.ISS);
                        valores = new ValoresIcms(_i.Percentual,
                                                  _i.ValorBaseCalculo,
                                                  _i.ValorIss,
                                                  decimal.Zero,
                                                  decimal.Zero);
                        return;
                    }

                    // Exempt ISS puts the net total under exempt. Any other ISS kind puts it under
                    // other.
                    valores = HelperObject.Is<ISSIsento>(i.ISS) ?
                              new ValoresIcms(decimal.Zero, decimal.Zero, decimal.Zero, i.TotalLiquido, decimal.Zero) :
                              new ValoresIcms(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, i.TotalLiquido);
                });

            return valores;
        }

        /// <summary>
        /// An immutable set of five amounts. The constructor argument order is rate, base, tax
        /// value, exempt, other. Callers pass zeros positionally, so swapping the arguments would
        /// move amounts between columns.
        /// </summary>
        internal struct ValoresIcms
        {
            public ValoresIcms(decimal aliquota, decimal baseCalculo, decimal valorIcms, decimal isentasNaoTributadas, decimal outras)
            {
                Aliquota = aliquota;
                BaseCalculo = baseCalculo;
                ValorIcms = valorIcms;
                IsentasNaoTributadas = isentasNaoTributadas;
                Outras = outras;
            }

            public decimal Aliquota { get; }

            public decimal BaseCalculo { get; }

            public decimal ValorIcms { get; }

            public decimal IsentasNaoTributadas { get; }

            public decimal Outras { get; }
        }
    }
}
