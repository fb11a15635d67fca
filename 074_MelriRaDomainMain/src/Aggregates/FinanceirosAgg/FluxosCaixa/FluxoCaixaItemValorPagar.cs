/*
 * Marks a cash-flow amount as payable; Criar returns this type for every T other than
 * ParcelaRecebimento or ChequeRecebido, without any fee deduction.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FluxosCaixa
{
	public class FluxoCaixaItemValorPagar : FluxoCaixaItemValor
    {
        #region Construtores

        public FluxoCaixaItemValorPagar(DateTime data, decimal valor, decimal valorCorrigido, bool parcelasVinculadas) : base(data, valor, valorCorrigido, parcelasVinculadas)
        {
        }

        public FluxoCaixaItemValorPagar()
        {
        }

        #endregion
    }
}
