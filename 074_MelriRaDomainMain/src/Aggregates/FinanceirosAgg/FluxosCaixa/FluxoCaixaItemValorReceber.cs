/*
 * Marks a cash-flow amount as receivable; Criar returns it for ParcelaRecebimento or
 * ChequeRecebido, with Valor already reduced by any negotiation fee.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa
{
	public class FluxoCaixaItemValorReceber : FluxoCaixaItemValor
    {
        #region Construtores

        public FluxoCaixaItemValorReceber(DateTime data, decimal valor, decimal valorCorrigido, bool parcelasVinculadas) : base(data, valor, valorCorrigido, parcelasVinculadas)
        {
        }

        public FluxoCaixaItemValorReceber()
        {
        }

        #endregion
    }
}
