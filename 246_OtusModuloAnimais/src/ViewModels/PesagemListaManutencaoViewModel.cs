/*
 * List view model for a PesagemDto collection whose rows are edited through
 * PesagemFichaManutencaoViewModel; all listing and editing logic comes from
 * ListaDetalheManutencaoBase.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels
{
    public class PesagemListaManutencaoViewModel : ListaDetalheManutencaoBase<PesagemDto, PesagemFichaManutencaoViewModel>
    {
        public PesagemListaManutencaoViewModel(IEnumerable<PesagemDto> dtos) : base(dtos)
        {
        }
    }
}
