/*
 * Federal taxation filter: its selection parameter opens the view named TributacaoFederalListaView
 * and passes the TributacaoFederalDto chosen there to the callback given to the constructor. The
 * class inherits TributacaoFederal and implements IFiltroViewModel.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros;

namespace Otus.Infraestrutura.ViewModels.Filtros
{
    public class FiltroTributacaoFederalViewModel : TributacaoFederal, IFiltroViewModel
    {
        /// <summary>
        /// Set once in the constructor and only invoked from the selection lambda.
        /// </summary>
        private readonly Action<TributacaoFederalDto> _resultado;

        public FiltroTributacaoFederalViewModel(Action<TributacaoFederalDto> resultado)
        {
            _resultado = resultado;
        }

        public string DescricaoPlural
        {
            get { return "Tributações federais"; }
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter Parametro
        {
            get
            {
                // A new parameter object is built on every read of Parametro. Its lambda only
                // forwards the selected DTO to _resultado, with isIncluir set to true.
                return new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoCommandParameter<TributacaoFederalDto>(
                    "TributacaoFederalListaView",
                    o =>
                    {
                        _resultado(o);
                    },
                    isIncluir: true);
            }
        }
    }
}
