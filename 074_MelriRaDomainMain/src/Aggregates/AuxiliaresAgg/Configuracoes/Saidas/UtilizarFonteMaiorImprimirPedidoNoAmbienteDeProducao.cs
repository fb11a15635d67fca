/*
 * Defines a Boolean setting for using a larger font when orders are printed in the production
 * area; the valued constructor passes the flag and its label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao : Boleano
    {
        public UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao(Boolean valor)
            : base(valor, "Utilizar fonte maior na impressão do pedido em ambiente de produção")
        {
        }

        /// <summary>
        /// The parameterless constructor leaves the setting off, matching its factory default of
        /// false, unlike most of the Boolean settings here.
        /// </summary>
        public UtilizarFonteMaiorImprimirPedidoNoAmbienteDeProducao()
        {
            Valor = false;
            ValorPadraoDeFabrica = false;
        }
    }
}
