/*
 * Return type for plain sale returns, with code 0, edited through DevolucaoPadraoViewModel.
 */
using System;
using Otus.Modulo.Devolucoes.Interfaces;


namespace Otus.Modulo.Devolucoes.ViewModels.Tipos
{
    public class DevolucaoVenda : TipoDevolucao
    {
        public DevolucaoVenda() : base(0, "Devolução de venda")
        {
        }

        public override Type ViewModel => typeof(DevolucaoPadraoViewModel);
    }
}
