/*
 * Return type for DAV/DAV-OS returns, with code 1, edited through DevolucaoDavViewModel.
 */
using System;
using Otus.Modulo.Devolucoes.Interfaces;


namespace Otus.Modulo.Devolucoes.ViewModels.Tipos
{
    public class DevolucaoDav : TipoDevolucao
    {
        public DevolucaoDav() : base(1, "Devolução DAV/DAV-OS")
        {
        }

        public override Type ViewModel => typeof(DevolucaoDavViewModel);
    }
}
