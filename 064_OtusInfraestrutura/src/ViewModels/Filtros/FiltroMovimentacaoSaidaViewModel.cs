/*
 * An exit-movement filter: its parameter opens "MovimentacaoSaidaListaView", and the selected
 * MovimentacaoBaseDto records reach the callback as a sequence, the same way as in the entry
 * filter.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroMovimentacaoSaidaViewModel : MovimentacaoSaida, IFiltroViewModel
    {
        private readonly Action<IEnumerable<MovimentacaoBaseDto>> _resultado;


        public FiltroMovimentacaoSaidaViewModel(Action<IEnumerable<MovimentacaoBaseDto>> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Movimentações de saída"; }
        }

        public ISelecaoCommandParameter Parametro
        {
            get
            {
                // A new parameter is built on each read. The selection goes straight to
                // _resultado.
                return new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>("MovimentacaoSaidaListaView", o => _resultado(o), true);
            }
        }
    }
}
