/*
 * Builds a Registro23S record that sums up the ICMS on an outgoing fiscal document. A caller
 * starts with Criar, sets the document through ComNotaFiscal, which returns a new builder holding
 * that document, and then calls CriarRegistro23. That method groups the non-cancelled product
 * items by tax situation code and ICMS rate. It fills up to five base/rate/ICMS slots, then adds
 * exempt, other-expense and interstate totals. It returns null when no item carries a taxed
 * percentage.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro23MovimentacaoSaidaBuilder
    {
        /// <summary>
        /// Private, so instances come only from Criar. DocumentoFiscal stays null until
        /// ComNotaFiscal sets it, and calling CriarRegistro23 before then throws when it reads
        /// Itens.
        /// </summary>
        private Registro23MovimentacaoSaidaBuilder()
        {
        }

        private Registro23MovimentacaoSaidaBuilder(DocumentoFiscal notafiscal)
        {
            DocumentoFiscal = notafiscal;
        }

        public virtual DocumentoFiscal DocumentoFiscal
        {
            get;
            protected set;
        }

        /// <summary>
        /// Returns a new builder that holds the current document. ComNotaFiscal has already set
        /// that same document on this instance as well.
        /// </summary>
        protected virtual Registro23MovimentacaoSaidaBuilder Build()
        {
            return new Registro23MovimentacaoSaidaBuilder(DocumentoFiscal);
        }

        public static Registro23MovimentacaoSaidaBuilder Criar()
        {
            return new Registro23MovimentacaoSaidaBuilder();
        }

        public virtual Registro23MovimentacaoSaidaBuilder ComNotaFiscal(DocumentoFiscal notafiscal)
        {
            DocumentoFiscal = notafiscal;
            return Build();
        }

        public virtual Registro23S CriarRegistro23()
        {
            // Drops cancelled items, then keeps only items that implement
            // IItemDocumentoFiscalProduto. The query is lazy, so each later use enumerates the
            // items again.
            var produtos =
                DocumentoFiscal.Itens.Where(item => !item.Cancelado)
                    .OfType<IItemDocumentoFiscalProduto>();

            // Items with the same situation code and rate share one slot. For example, two items
            // at code 00 and 18% with bases 100 and 50 give one slot with base 150. Take(5) keeps
            // only the first five groups in the order they are met, and any further groups are
            // left out of the record.
            var aliquotas = produtos
                .Where(produto => HelperObject.Is<IPercentualTributado>(produto.Percentual))
                .GroupBy(it => new {it.Percentual.SituacaoTributaria.Codigo, HelperObject.To<IPercentualTributado>(it.Percentual).PercentualIcms})
                .Select(group =>
                    new
                    {
                        BaseCalculo = group.Sum(item => HelperObject.To<IPercentualTributado>(item.Percentual).ValorBaseCalculo),
                        Aliquota = group.Key.PercentualIcms,
                        Icms = group.Sum(item => HelperObject.To<IPercentualTributado>(item.Percentual).Valor)
                    }
                ).Take(5).ToArray();

            // With no taxed product there is no record, so callers must handle a null result.
            if (HelperObject.IsNull(aliquotas) || HelperIEnumerable.IsEmpty(aliquotas)) return null;

            // The exempt value sums the net item total of items with a non-taxed percentage, not a
            // tax base.
            var valorIsento = produtos.Where(item => HelperObject.Is<IPercentualNaoTributado>(item.Percentual)).Sum(item => item.TotalLiquido);

            // Slots past the number of groups are set to zero. Each of the three interstate totals
            // sums only items whose percentage implements IPercentualInterestadual.
            return Registro23S.Criar()
                   .ComBaseCalculo1(aliquotas.Length >= 1 ? aliquotas[0].BaseCalculo : decimal.Zero)
                   .ComAliquota1(aliquotas.Length >= 1 ? aliquotas[0].Aliquota : decimal.Zero)
                   .ComValorIcms1(aliquotas.Length >= 1 ? aliquotas[0].Icms : decimal.Zero)
                   .ComBaseCalculo2(aliquotas.Length >= 2 ? aliquotas[1].BaseCalculo : decimal.Zero)
                   .ComAliquota2(aliquotas.Length >= 2 ? aliquotas[1].Aliquota : decimal.Zero)
                   .ComValorIcms2(aliquotas.Length >= 2 ? aliquotas[1].Icms : decimal.Zero)
                   .ComBaseCalculo3(aliquotas.Length >= 3 ? aliquotas[2].BaseCalculo : decimal.Zero)
                   .ComAliquota3(aliquotas.Length >= 3 ? aliquotas[2].Aliquota : decimal.Zero)
                   .ComValorIcms3(aliquotas.Length >= 3 ? aliquotas[2].Icms : decimal.Zero)
                   .ComBaseCalculo4(aliquotas.Length >= 4 ? aliquotas[3].BaseCalculo : decimal.Zero)
                   .ComAliquota4(aliquotas.Length >= 4 ? aliquotas[3].Aliquota : decimal.Zero)
                   .ComValorIcms4(aliquotas.Length >= 4 ? aliquotas[3].Icms : decimal.Zero)
                   .ComBaseCalculo5(aliquotas.Length >= 5 ? aliquotas[4].BaseCalculo : decimal.Zero)
                   .ComAliquota5(aliquotas.Length >= 5 ? aliquotas[4].Aliquota : decimal.Zero)
                   .ComValorIcms5(aliquotas.Length >= 5 ? aliquotas[4].Icms : decimal.Zero)
                   .ComIsenta(valorIsento)
                   .ComOutras(DocumentoFiscal.TotalOutrasDespesas)
                   .ComTotalFcpDestino(produtos.Where(item => HelperObject.Is<IPercentualInterestadual>(item.Percentual)).Sum(item => HelperObject.To<IPercentualInterestadual>(item.Percentual).ValorICMSFundoCombatePobreza))
                   .ComTotalIcmsInternoDestino(produtos.Where(item => HelperObject.Is<IPercentualInterestadual>(item.Percentual)).Sum(item => HelperObject.To<IPercentualInterestadual>(item.Percentual).ValorICMSUFDestinatario))
                   .ComTotalIcmsInternoRemetente(produtos.Where(item => HelperObject.Is<IPercentualInterestadual>(item.Percentual)).Sum(item => HelperObject.To<IPercentualInterestadual>(item.Percentual).ValorICMSUFRemetente));
        }
    }
}
