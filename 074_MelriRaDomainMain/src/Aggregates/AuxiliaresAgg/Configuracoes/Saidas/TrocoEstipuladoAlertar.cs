/*
 * Defines a decimal setting on Tipos.Decimal whose valued constructor passes null as the
 * description, so no label is supplied to the base.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TrocoEstipuladoAlertar : Tipos.Decimal
    {
        public TrocoEstipuladoAlertar(decimal valor)
            : base(valor, null)
        {
        }

        /// <summary>
        /// Without arguments both the current value and the factory default are zero.
        /// </summary>
        public TrocoEstipuladoAlertar()
        {
            Valor = 0;
            ValorPadraoDeFabrica = 0;
        }
    }
}
