/*
 * A brand filter: it keeps the callback it was given and, on request, builds a parameter that
 * opens "MarcaListaView" and passes the chosen MarcaDto on to that callback.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;


namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroMarcaViewModel : Marca, IFiltroViewModel
    {
        private readonly Action<MarcaDto> _resultado;

        public FiltroMarcaViewModel(Action<MarcaDto> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Marcas"; }
        }

        public ISelecaoCommandParameter Parametro
        {
            get
            {
                // Every read of Parametro creates a new parameter object. The lambda only forwards
                // the result to _resultado.
                return new SelecaoCommandParameter<MarcaDto>("MarcaListaView", o => _resultado(o), true);
            }
        }
    }
}
