/*
 * Municipal taxation filter: its selection parameter opens the view named
 * TributacaoMunicipalListaView and passes the TributacaoMunicipalDto chosen there to the callback
 * given to the constructor. The class inherits TributacaoMunicipal and implements
 * IFiltroViewModel.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroTributacaoMunicipalViewModel : TributacaoMunicipal, IFiltroViewModel
    {
        /// <summary>
        /// Set once in the constructor and only invoked from the selection lambda.
        /// </summary>
        private readonly Action<TributacaoMunicipalDto> _resultado;

        public FiltroTributacaoMunicipalViewModel(Action<TributacaoMunicipalDto> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Tributações municipais"; }
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter Parametro
        {
            get
            {
                // A new parameter object is built on every read of Parametro. Its lambda only
                // forwards the selected DTO to _resultado, with isIncluir set to true.
                return new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoCommandParameter<TributacaoMunicipalDto>(
                    "TributacaoMunicipalListaView",
                    o =>
                    {
                        _resultado(o);
                    },
                    isIncluir: true);
            }
        }
    }
}
