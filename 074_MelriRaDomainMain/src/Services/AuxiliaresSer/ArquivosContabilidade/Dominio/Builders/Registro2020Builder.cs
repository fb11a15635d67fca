/*
 * Builds the one Registro2020 tax summary for an invoice. A caller gets a builder from Criar,
 * hands it the invoice through ComNotaFiscal, which returns a fresh builder holding it, and then
 * calls CriarRegistro2020. The rate and tax figures come from the first product item carrying each
 * kind of percentage, and the totals come from the invoice itself.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    using System.Collections.Generic;
    using System.Linq;
    using Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Itens;
    using Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

    public class Registro2020Builder
    {
        #region Construtores

        /// <summary>
        /// Chains with null, so a builder from Criar has no invoice, and CriarRegistro2020 cannot
        /// run until ComNotaFiscal sets one.
        /// </summary>
        private Registro2020Builder()
            : this(null)
        {
        }

        /// <summary>
        /// Construtor para inicializar um objeto do tipo <see cref="Registro2020Builder"/>.
        /// </summary>
        /// <param name="notafiscal">Nota fiscal a ser incluído os filhos.</param>
        private Registro2020Builder(NotaFiscal notafiscal)
            : base()
        {
            NotaFiscal = notafiscal;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns a new builder carrying the current NotaFiscal.
        /// </summary>
        protected virtual Registro2020Builder Build()
        {
            return new Registro2020Builder(NotaFiscal);
        }

        /// <summary>Cria um objeto do tipo <see cref="Registro2020Builder"/> para contrução da entidade sem a necessidade de "new".</summary>
        /// <returns><see cref="Registro2020Builder"/></returns>
        public static Registro2020Builder Criar()
        {
            return new Registro2020Builder();
        }

        /// <summary>
        /// Informa a nota fiscal a ser incluído os filhos.
        /// </summary>
        /// <returns></returns>
        public virtual Registro2020Builder ComNotaFiscal(NotaFiscal notafiscal)
        {
            NotaFiscal = notafiscal;

            // The invoice is stored on this instance and is also carried into the new builder that
            // Build returns.
            return this.Build();
        }

        /// <summary>
        /// Retorna a lista de registros filhos do Registro 2020.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<Registro2020> CriarRegistro2020()
        {
            // Only product items are read, so other item types add nothing to the exempt or
            // non-taxed sums.
            var itens = NotaFiscal.Itens.OfType<IItemDocumentoFiscalProduto>();

            // Only the first matching item is used. If none matches, the value is null and the
            // later ?? 0 makes the figure zero.
            var percentualReducaoBaseCalculo = itens.FirstOrDefault(item => item.Percentual.Is<IPercentualReducaoBaseCalculo>())?.Percentual;
            var percentualTributado = itens.FirstOrDefault(item => item.Percentual.Is<IPercentualTributado>())?.Percentual;

            var registro2020 = new List<Registro2020>();

            // Exempt and non-taxed totals never overlap because both use the codes 40, 103 and
            // 203. Example: an item with code 40 and total 100, plus a non-taxed item with another
            // code and total 50, gives exempt 100 and non-taxed 50.
            registro2020.Add(
                Registro2020.Criar()
                    .ComCodigoImposto(null)
                    .ComPercentualReducaoBaseCalculo(percentualReducaoBaseCalculo.To<IPercentualReducaoBaseCalculo>()?.PercentualReducaoBaseCalculo ?? 0)
                    .ComBaseCalculo(NotaFiscal.TotalBaseCalculoIcms)
                    .ComAliquota(percentualTributado.To<IPercentualTributado>()?.PercentualIcms ?? 0)
                    .ComValorImposto(percentualTributado.To<IPercentualTributado>()?.Valor ?? 0)
                    .ComValorIsentas(itens.Where(produto => produto.Percentual.SituacaoTributaria.Codigo == 40 || produto.Percentual.SituacaoTributaria.Codigo == 103 || produto.Percentual.SituacaoTributaria.Codigo == 203).Sum(produto => produto.Total))
                    .ComValorIpi(NotaFiscal.TotalIpi)
                    .ComValorContabil(NotaFiscal.TotalFinanceiro)
                    .ComValorNaoTributadas(itens.Where(produto => produto.Percentual.Is<IPercentualNaoTributado>() && produto.Percentual.SituacaoTributaria.Codigo != 40 && produto.Percentual.SituacaoTributaria.Codigo != 103 && produto.Percentual.SituacaoTributaria.Codigo != 203).Sum(produto => produto.Total))
                    .ComValorParcelaReduzida(0)
                    .ComValorIpi(NotaFiscal.TotalIpi)
                    .ComCodigoRecolhimentoImposto(null));

            // The list holds exactly one entry.
            return registro2020;
        }

        #endregion

        #region Atributos

        public virtual NotaFiscal NotaFiscal { get; protected set; }

        #endregion
    }
}
