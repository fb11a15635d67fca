/*
 * Computes a per-unit cost price for a fiscal document item from the cost components chosen in a
 * CalculoPrecoCusto configuration. Calcular sums the four ObterCustosPor overloads and divides by
 * quantity. Each overload receives the item cast with `as` to a more specific interface, so an
 * overload for an interface the item lacks gets null and adds zero. Inside, each component is used
 * only if Constituidores holds an element of that type: some values are added to the cost and
 * others (ICMS, PIS, COFINS, desonerated ICMS, IBS, municipal IBS, CBS) are subtracted.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens {
    #region Usings

    using System.Linq;
    using Aggregates.CadastrosAgg.CalculosPrecoCusto;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using CalculosPrecoCusto = Infrastructure.Crosscutting.Model.CalculosPrecoCusto;
    using Estadual = Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using Federal = Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using ReformaTributaria = Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;

    #endregion

    public class CalcularPrecoCustoService {
        /// <summary>
        /// Configuration read by every overload on every call; its Constituidores decide which
        /// components count.
        /// </summary>
        private readonly CalculoPrecoCusto _calculoPrecoCusto;

        public CalcularPrecoCustoService(CalculoPrecoCusto calculoPrecoCusto) {
            this._calculoPrecoCusto = calculoPrecoCusto;
        }

        /// <summary>
        /// Assigns no configuration, although Calcular reads _calculoPrecoCusto in every overload.
        /// </summary>
        public CalcularPrecoCustoService() {
        }

        public virtual decimal Calcular(IItemDocumentoFiscal item) {
            // The first overload has no null guard, so item must be non-null; the three casts give
            // null for interfaces the item does not implement, and those overloads then return 0.
            var preco = this.ObterCustosPor(item) +
                        this.ObterCustosPor(item as IItemDocumentoFiscalProduto) +
                        this.ObterCustosPor(item as IItemDocumentoFiscalProdutoImportacao) +
                        this.ObterCustosPor(item as IItemDocumentoFiscalEntradaProdutoCustoAdicional);

            // A zero quantity is treated as 1, so the total is returned instead of dividing by
            // zero. Example: total 150 and quantity 4 give 37.5, which is then passed to
            // HelperDecimal.Arredondar with 10.
            return HelperDecimal.Arredondar(preco / (item.Quantidade == 0 ? 1 : item.Quantidade), 10);
        }

        private decimal ObterCustosPor(IItemDocumentoFiscal a) {
            decimal b = 0;

            // Adds the net value. If Desconto is also selected, the next step adds the discount
            // back. Example: gross 100 and discount 10 give 90 here, then 100 with Desconto.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.ValorUnitarioCompra))
                b += (a.TotalBruto - a.TotalDesconto);

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.Desconto))
                b += a.TotalDesconto;

            // Frete and Seguro are read through IItemDocumentoAuxiliar, so when these components
            // are selected the item must implement that interface.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.Frete))
                b += (a as IItemDocumentoAuxiliar).Frete;

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.Seguro))
                b += (a as IItemDocumentoAuxiliar).Seguro;

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.OutraDespesa))
                b += a.TotalOutrasDespesas;

            return b;
        }

        private decimal ObterCustosPor(IItemDocumentoFiscalProduto a) {
            decimal b = 0;

            if (a == null)
                return b;

            // The ST value comes from the item's Percentual when it is a substitution percentual.
            // If that yields 0, ValorStIncidirCusto of an entry item with additional cost is used
            // instead.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.ICMSSubstituicao)) {
                var icmsSt = (a as IItemDocumentoAuxiliarProduto).Percentual as Estadual.IPercentualSubstituicaoTributaria;

                var vlrSt = (icmsSt == null ? 0 : icmsSt.ValorSt);

                if (vlrSt == 0) {
                    var itemEntrada = (a as IItemDocumentoFiscalEntradaProdutoCustoAdicional);

                    vlrSt = (itemEntrada == null ? 0 : itemEntrada.ValorStIncidirCusto);
                }

                b += vlrSt;
            }

            // Reads the same substitution percentual as above, taking its internal FCP ST value.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.FcpRetidoSt)) {
                var icmsSt = (a as IItemDocumentoAuxiliarProduto).Percentual as Estadual.IPercentualSubstituicaoTributaria;

                b += (icmsSt == null ? 0 : icmsSt.ValorFundoCombatePobrezaStInterno);
            }

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.IPI)) {
                var ipi = (a as IItemDocumentoAuxiliarProduto).IPI as Federal.IValor;

                b += (ipi == null ? 0 : ipi.Valor);
            }

            // The ICMS value of a taxed percentual lowers the cost. A Percentual of another kind
            // contributes nothing.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.ICMS)) {
                var icms = (a as IItemDocumentoAuxiliarProduto).Percentual as Estadual.IPercentualTributado;

                b -= (icms == null ? 0 : icms.Valor);
            }

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.PIS)) {
                var pis = (a as IItemDocumentoAuxiliar).PIS as Federal.IValor;

                b -= (pis == null ? 0 : pis.Valor);
            }

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.COFINS)) {
                var cofins = (a as IItemDocumentoAuxiliar).COFINS as Federal.IValor;

                b -= (cofins == null ? 0 : cofins.Valor);
            }

            // Desonerated ICMS is also subtracted, and only when Percentual implements
            // IPercentualDesonerado.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.IcmsDesonerado)) {
                var icms = (a as IItemDocumentoAuxiliarProduto).Percentual as Estadual.IPercentualDesonerado;

                b -= (icms == null ? 0 : icms.ValorICMSDesonerado);
            }

            // IBS and CBS both come from the same reform percentual as IPercentualTributado, each
            // under its own flag. The municipal IBS needs IPercentualIbsMunicipio instead.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.IBS)) {
                var ibs = (a as IItemDocumentoAuxiliar).PercentualReformaTributaria as ReformaTributaria.IPercentualTributado;
                b -= (ibs == null ? 0 : ibs.ValorIbs);
            }

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.IBSMunicipio)) {
                var ibs = (a as IItemDocumentoAuxiliar).PercentualReformaTributaria as ReformaTributaria.IPercentualIbsMunicipio;
                b -= (ibs == null ? 0 : ibs.ValorIbsMunicipio);
            }

            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.CBS)) {
                var cbs = (a as IItemDocumentoAuxiliar).PercentualReformaTributaria as ReformaTributaria.IPercentualTributado;
                b -= (cbs == null ? 0 : cbs.ValorCbs);
            }

            return b;
        }

        private decimal ObterCustosPor(IItemDocumentoFiscalProdutoImportacao a) {

            decimal b = 0;

            if (a == null)
                return b;

            // Adds the item's import value when ImpostoImportacao is selected.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.ImpostoImportacao))
                b += a.Valor;

            return b;
        }

        private decimal ObterCustosPor(IItemDocumentoFiscalEntradaProdutoCustoAdicional a) {
            decimal b = 0;

            if (a == null)
                return b;

            // Adds the entry item's additional cost when CustoAdicional is selected.
            if (this._calculoPrecoCusto.Constituidores.Any(x => x is CalculosPrecoCusto.CustoAdicional))
                b += a.CustoAdicional;

            return b;
        }
    }
}
