/*
 * Defines a Boolean setting for taking payment during the pre-sale; the valued constructor hands
 * the flag and its label to the Boleano base.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarPagamentoNaPreVenda : Boleano
    {
        public UtilizarPagamentoNaPreVenda(Boolean valor)
            : base(valor, "Utilizar pagamento na pré-venda")
        {
        }

        /// <summary>
        /// The parameterless constructor enables the setting, while the factory default is false.
        /// </summary>
        public UtilizarPagamentoNaPreVenda()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
