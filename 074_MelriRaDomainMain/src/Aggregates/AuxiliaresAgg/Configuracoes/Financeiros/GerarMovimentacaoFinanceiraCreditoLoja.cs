/*
 * Boolean setting on Boleano for generating a financial transaction when store credit is used.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class GerarMovimentacaoFinanceiraCreditoLoja
        : Boleano
    {
        public GerarMovimentacaoFinanceiraCreditoLoja(Boolean valor)
            : base(valor, "Gerar movimentação financeiro ao utilizar 'Crédito loja'")
        {
        }

        /// <summary>
        /// Leaves value and label unset here and passes itself to Inicializar.
        /// </summary>
        public GerarMovimentacaoFinanceiraCreditoLoja()
        {
            this.Inicializar(this);
        }
    }
}
