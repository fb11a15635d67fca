/*
 * Defines a Boolean setting for printing the service-order delivery receipt on 40-column paper;
 * the valued constructor hands the flag and its label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UsarImpresso40ColunasComprovanteEntrega : Boleano
    {
        public UsarImpresso40ColunasComprovanteEntrega(Boolean valor)
            : base(valor, "Usar impresso 40 colunas para comprovante de entrega na ordem de serviço")
        {
        }

        /// <summary>
        /// The parameterless constructor turns the setting on, although the factory default
        /// recorded alongside it is false.
        /// </summary>
        public UsarImpresso40ColunasComprovanteEntrega()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
