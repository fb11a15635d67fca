/*
 * Provides the list side of the turno entry detail screen, handing the entry DTOs to
 * ListaDetalheManutencaoBase, which pairs them with TurnoMovimentacaoFichaViewModel as the edit
 * form for each item.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Security.Abilities;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoMovimentacaoListaViewModel : ListaDetalheManutencaoBase<TurnoLancamentoDto, TurnoMovimentacaoFichaViewModel>
    {
        #region [ Construtores ]

        public TurnoMovimentacaoListaViewModel(IEnumerable<TurnoLancamentoDto> dtos)
           : base(dtos)
        {

        }

        #endregion
    }
}
