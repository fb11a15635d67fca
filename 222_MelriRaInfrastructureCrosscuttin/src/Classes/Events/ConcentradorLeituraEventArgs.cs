/*
 * Event data for a reading that bundles one IAbastecimento, the list of IBomba and an optional
 * exception into a single payload.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class ConcentradorLeituraEventArgs : EventArgs
    {
        public IAbastecimento Abastecimento { get; set; }

        public IList<IBomba> Bombas { get; set; }

        public Exception Erro { get; set; }

        /// <summary>
        /// Erro defaults to null, so a caller can omit it when no exception is reported. All three
        /// properties stay settable afterwards.
        /// </summary>
        public ConcentradorLeituraEventArgs(IAbastecimento abastecimento, IList<IBomba> bombas, Exception erro = null)
        {
            Abastecimento = abastecimento;
            Bombas = bombas;
            Erro = erro;
        }
    }
}
