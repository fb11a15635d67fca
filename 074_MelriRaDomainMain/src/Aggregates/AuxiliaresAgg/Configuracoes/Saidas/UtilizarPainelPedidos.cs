/*
 * Defines a Boolean setting for using the orders panel; the flag and its label go to the Boleano
 * base.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarPainelPedidos : Boleano
    {
        public UtilizarPainelPedidos(Boolean valor)
            : base(valor, "Utilizar painel de pedidos")
        {
        }

        /// <summary>
        /// The parameterless constructor enables the setting, against a factory default of false.
        /// </summary>
        public UtilizarPainelPedidos()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
