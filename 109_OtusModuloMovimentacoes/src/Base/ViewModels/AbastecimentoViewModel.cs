/*
 * View model for one refuelling row in a selectable list, wrapping an AbastecimentoDto;
 * "Abastecimentos" is the list title.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class AbastecimentoViewModel : ViewModelDtoBase<AbastecimentoDto>, IViewModelSelecao, IViewModelTitulo
    {
        public AbastecimentoViewModel(AbastecimentoDto dto) : base(dto)
        {
        }

        public AbastecimentoViewModel()
        {
        }

        public bool Selecionado
        {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        /// <summary>
        /// Flips the check state. The import list calls this when the space bar is pressed on the
        /// highlighted row.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public override void ProjectedAsViewModel()
        {
        }

        public string ToTituloLista() => "Abastecimentos";
    }
}
