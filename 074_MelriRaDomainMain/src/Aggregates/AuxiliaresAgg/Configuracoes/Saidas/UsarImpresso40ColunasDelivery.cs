/*
 * Defines a Boolean setting for using 40-column print for delivery; the flag and its label go to
 * the Boleano base.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UsarImpresso40ColunasDelivery : Boleano
    {
        public UsarImpresso40ColunasDelivery(Boolean valor)
            : base(valor, "Usar impresso 40 colunas no delivery")
        {
        }

        /// <summary>
        /// The parameterless constructor turns it on, against a factory default of false.
        /// </summary>
        public UsarImpresso40ColunasDelivery()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
