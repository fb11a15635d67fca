/*
 * Form for a shift's movement entries. It takes a list of TurnoLancamentoDto instead of one entity
 * and shows them in a single movements tab.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.Turnos.ViewModels.Turnos;

namespace Otus.Modulo.Turnos.ViewModels
{
    internal class TurnoMovimentacoesFormulario : Formulario
    {
        public TurnoMovimentacoesFormulario(IEnumerable<TurnoLancamentoDto> dto)
        {
            AdicionarProjetarAbas(new TurnoMovimentacaoAbaViewModel(new TurnoMovimentacaoViewModel(dto)));
        }
    }
}
