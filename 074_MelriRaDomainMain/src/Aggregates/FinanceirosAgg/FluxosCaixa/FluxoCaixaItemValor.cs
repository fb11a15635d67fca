/*
 * Represents a single dated amount in the cash flow, with a corrected value and a flag for linked
 * installments. The static factory Criar chooses the receivable or payable subclass from its
 * generic type argument, and for receivables it deducts a negotiation fee given as a percentage.
 */
using System;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Cheques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa
{
    public class FluxoCaixaItemValor
    {
        #region Propriedades

        private readonly DateTime _data;
        public virtual DateTime Data => _data;

        private readonly decimal _valor;
        public virtual decimal Valor => _valor;

        private readonly decimal _valorCorrigido;
        public virtual decimal ValorCorrigido => _valorCorrigido;

        private readonly bool _parcelasVinculadas;
        public virtual bool ParcelasVinculadas => _parcelasVinculadas;

        #endregion

        #region Métodos

        public static FluxoCaixaItemValor Criar<T>(DateTime data, decimal valor, decimal valorCorrigido, decimal percentualtaxa, bool parcelasVinculadas = false)
		{
            // The type check is exact, so a subclass of ParcelaRecebimento or ChequeRecebido falls
            // through to the payable branch.
            if (typeof(T) == typeof(ParcelaRecebimento) || typeof(T) == typeof(ChequeRecebido))
            {
                decimal taxanegociacao = default(decimal);
                // A zero or negative rate leaves the amount unchanged; for example, valor 1000 at
                // 2.5 gives a fee of 25 and a stored Valor of 975.
                if (percentualtaxa > decimal.Zero)
                    taxanegociacao = HelperDecimal.ArredondarParaDuasCasasDecimais((valor * percentualtaxa) / 100);

                // The fee comes only out of Valor, and valorCorrigido passes through unreduced.
                return new FluxoCaixaItemValorReceber(data, valor - taxanegociacao, valorCorrigido, parcelasVinculadas);
            }

            // Here percentualtaxa is ignored and both amounts are stored exactly as given.
            return new FluxoCaixaItemValorPagar(data, valor, valorCorrigido, parcelasVinculadas);
		}

		#endregion

		/// <summary>
		/// Protected, so values can be set only through the subclasses, which Criar builds.
		/// </summary>
		protected FluxoCaixaItemValor(DateTime data, decimal valor, decimal valorCorrigido, bool parcelasVinculadas)
        {
            _data = data;

            _valor = valor;

            _valorCorrigido = valorCorrigido;

            _parcelasVinculadas = parcelasVinculadas;
        }

        public FluxoCaixaItemValor()
        {
        }
    }
}
