/*
 * Defines a Boolean setting for sending electronic service invoices; the valued constructor passes
 * the flag and a label that tells the user to check availability.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TransmitirNotaFiscalServico : Boleano
    {
        public TransmitirNotaFiscalServico(Boolean valor)
            : base(valor, "Transmitir nota fiscal de serviço eletrônica (Verifique disponibilidade)")
        {
        }

        /// <summary>
        /// The parameterless constructor enables the setting, although the factory default it
        /// records beside it is false.
        /// </summary>
        public TransmitirNotaFiscalServico()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
