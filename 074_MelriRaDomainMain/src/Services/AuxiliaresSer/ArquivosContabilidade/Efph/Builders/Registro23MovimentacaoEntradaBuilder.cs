/*
 * Builds the type 23 tax-summary record for an incoming fiscal document from its non-cancelled
 * product items. The builder gets the document through ComNotaFiscal, and CriarRegistro23 then
 * reads it. Taxed items are grouped by tax situation code and ICMS rate, and up to five groups
 * fill the record's five base, rate and value slots. Exempt, other-expense, base-reduction and
 * interstate totals are summed separately.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    using System.Linq;
    using Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Itens;
    using Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
    using Infrastructure.Crosscutting.Helper;

    public class Registro23MovimentacaoEntradaBuilder
    {
        /// <summary>
        /// Used only by Criar, so the document starts out null and ComNotaFiscal must be called
        /// before CriarRegistro23.
        /// </summary>
        private Registro23MovimentacaoEntradaBuilder()
        {
        }

        private Registro23MovimentacaoEntradaBuilder(Movimentacao notafiscal)
        {
            this.NotaFiscal = notafiscal;
        }

        public virtual Movimentacao NotaFiscal { get; protected set; }

        protected virtual Registro23MovimentacaoEntradaBuilder Build()
        {
            return new Registro23MovimentacaoEntradaBuilder(this.NotaFiscal);
        }

        public static Registro23MovimentacaoEntradaBuilder Criar()
        {
            return new Registro23MovimentacaoEntradaBuilder();
        }

        /// <summary>
        /// Sets the document on this instance and also returns a new builder that carries the same
        /// document, so later calls can use either one.
        /// </summary>
        public virtual Registro23MovimentacaoEntradaBuilder ComNotaFiscal(Movimentacao notafiscal)
        {
            this.NotaFiscal = notafiscal;
            return Build();
        }

        public virtual Registro23E CriarRegistro23()
        {
            // This query is deferred, so it runs again for each query and Sum below that reads
            // items. Only items that are not cancelled and that implement the product item
            // interface are kept.
            var items = this.NotaFiscal.Itens.Where(item => ! item.Cancelado).OfType<IItemDocumentoFiscalProduto>();
            // The key holds both the situation code and the rate, so items with the same rate but
            // different codes land in separate slots. For example, two items with code 00 at 18%
            // with bases 100 and 200 and ICMS 18 and 36 form one slot: base 300, rate 18, value
            // 54.
            var percentual = items.Where(produto => produto.Percentual is IPercentualTributado).GroupBy(produto => new {produto.Percentual.SituacaoTributaria.Codigo, PercentualIcms = (produto.Percentual as IPercentualTributado).PercentualIcms,})
              .Select(group => new
              {
                  ValorOperacao = group.Sum(item => (item.Percentual as IPercentualTributado).ValorBaseCalculo),
                  PercentualIcms = group.Key.PercentualIcms,
                  Valor = group.Sum(item => (item.Percentual as IPercentualTributado).Valor),
              });

            // aqui percentual deverá conter até 5 registro
            var percentuais = percentual.Take(5).ToArray();
            // When no item is taxed, no record is produced, even if exempt items or other expenses
            // exist.
            if (percentuais.IsNull())
                return null;
            if (percentuais.IsEmpty())
                return null;

            // Slots past the number of groups are set to zero. The groups keep the order in which
            // their keys first appear among the items. Some fields are always written as zero or
            // as an empty string. The base reduction field is the sum of each item's reduction
            // percentage.
            return Registro23E.Criar()
              .ComBaseCalculo1(percentuais.Length >= 1 ? percentuais[0].ValorOperacao : 0)
              .ComAliquota1(percentuais.Length >= 1 ? percentuais[0].PercentualIcms : 0)
              .ComValorIcms1(percentuais.Length >= 1 ? percentuais[0].Valor : 0)
              // 2
              .ComBaseCalculo2(percentuais.Length >= 2 ? percentuais[1].ValorOperacao : 0)
              .ComAliquota2(percentuais.Length >= 2 ? percentuais[1].PercentualIcms : 0)
              .ComValorIcms2(percentuais.Length >= 2 ? percentuais[1].Valor : 0)
              // 3
              .ComBaseCalculo3(percentuais.Length >= 3 ? percentuais[2].ValorOperacao : 0)
              .ComAliquota3(percentuais.Length >= 3 ? percentuais[2].PercentualIcms : 0)
              .ComValorIcms3(percentuais.Length >= 3 ? percentuais[2].Valor : 0)
              // 4
              .ComBaseCalculo4(percentuais.Length >= 4 ? percentuais[3].ValorOperacao : 0)
              .ComAliquota4(percentuais.Length >= 4 ? percentuais[3].PercentualIcms : 0)
              .ComValorIcms4(percentuais.Length >= 4 ? percentuais[3].Valor : 0)
              // 5
              .ComBaseCalculo5(percentuais.Length >= 5 ? percentuais[4].ValorOperacao : 0)
              .ComAliquota5(percentuais.Length >= 5 ? percentuais[4].PercentualIcms : 0)
              .ComValorIcms5(percentuais.Length >= 5 ? percentuais[4].Valor : 0)
              .ComIsenta(items.Where(produto => produto.Percentual is IPercentualNaoTributado).Sum(produto => produto.TotalLiquido))
              .ComOutras(this.NotaFiscal.TotalOutrasDespesas)
              .ComBaseDiferencaAliquotaIcmsImobilizado(decimal.Zero)
              .ComAliquotaDiferencialAliquotaIcms(decimal.Zero)
              .ComValorDiferencialAliquotaIcms(decimal.Zero)
              .ComTipoDiferencialAliquotaIcms(string.Empty)
              .ComTipoLancamento(string.Empty)
              .ComBaseIcmsDcip(decimal.Zero)
              .ComAliquotaDcip(decimal.Zero)
              .ComReducaoBaseIcms(items.Where(produto => produto.Percentual is IPercentualReducaoBaseCalculo).Sum(produto => (produto.Percentual as IPercentualReducaoBaseCalculo).PercentualReducaoBaseCalculo))
              .ComTotalFcpDestino(items.Where(produto => produto.Percentual is IPercentualInterestadual).Sum(produto => (produto.Percentual as IPercentualInterestadual).ValorICMSFundoCombatePobreza))
              .ComTotalIcmsInternoDestino(items.Where(produto => produto.Percentual is IPercentualInterestadual).Sum(produto => (produto.Percentual as IPercentualInterestadual).ValorICMSUFDestinatario))
              .ComTotalIcmsInternoRemetente(items.Where(produto => produto.Percentual is IPercentualInterestadual).Sum(produto => (produto.Percentual as IPercentualInterestadual).ValorICMSUFRemetente));
        }
    }
}
