/*
 * A promotion filter: it keeps a callback and builds a parameter that opens "PromocaoListaView"
 * and passes the chosen PromocaoDto to that callback.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroPromocaoViewModel : Promocao, IFiltroViewModel
    {
        private readonly Action<PromocaoDto> _resultado;

        public FiltroPromocaoViewModel(Action<PromocaoDto> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Promoções"; }
        }

        public ISelecaoCommandParameter Parametro
        {
            get
            {
                // A new parameter object is created on every read of Parametro.
                return new SelecaoCommandParameter<PromocaoDto>("PromocaoListaView", o => _resultado(o), true);
            }
        }
    }
}
