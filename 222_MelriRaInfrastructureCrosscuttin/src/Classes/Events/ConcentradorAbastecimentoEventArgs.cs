/*
 * Event data that carries one IAbastecimento to subscribers. The constructor only stores the
 * reference, so a null argument stays null.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events
{
    public class ConcentradorAbastecimentoEventArgs : EventArgs
    {
        public IAbastecimento Abastecimento { get; set; }

        public ConcentradorAbastecimentoEventArgs(IAbastecimento abastecimento)
        {
            Abastecimento = abastecimento;
        }
    }
}
