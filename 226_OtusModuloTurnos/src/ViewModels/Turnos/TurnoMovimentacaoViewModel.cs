/*
 * Serves as the main view model for turno entries, combining the list and edit-form view models
 * above over one materialized list of DTOs, and giving the entries and form to the host.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.ComposicoesModulos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoMovimentacaoViewModel : ViewModelDetalheBase<TurnoLancamentoDto, TurnoMovimentacaoListaViewModel, TurnoMovimentacaoFichaViewModel>, IViewModelPrincipal
    {
        public TurnoMovimentacaoViewModel(IEnumerable<TurnoLancamentoDto> dto)
            :base(dto.ToList())
        {
          
        }

        #region [ Métodos ]
        public IEnumerable<TurnoLancamentoDto> ObterDtos()
        {
            return Dto;
        }

        /// <summary>
        /// Both title methods return empty strings, so no list or form title is supplied.
        /// </summary>
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new TurnoMovimentacoesFormulario(Dto);
        }


        #endregion

        /// <summary>
        /// Validation always passes at this level, whatever the entries contain.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }
    }
}
