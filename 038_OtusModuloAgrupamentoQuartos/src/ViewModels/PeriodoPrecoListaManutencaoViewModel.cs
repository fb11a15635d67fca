/*
 * Lists a collection of price-period DTOs for maintenance, and the generic base edits each entry
 * through PeriodoPrecoFichaManutencaoViewModel.
 */
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    public class PeriodoPrecoListaManutencaoViewModel
        : ListaDetalheManutencaoBase<PeriodoPrecoQuartoDto, PeriodoPrecoFichaManutencaoViewModel>
    {
        public PeriodoPrecoListaManutencaoViewModel(IEnumerable<PeriodoPrecoQuartoDto> dtos)
            : base(dtos)
        { }
    }
}
