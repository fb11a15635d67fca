/*
 * Lists the sale and DAV return types and preselects one from the DevolucaoDto's IsDevolucaoDav
 * flag. It then hosts the editor view model of the chosen type and forwards validity, pendencies,
 * projection and Dto updates to it.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Devolucoes.Interfaces;


namespace Otus.Modulo.Devolucoes.ViewModels.Tipos
{
    public class TiposDevolucaoComboboxViewModel : Lista<TipoDevolucao>
    {
        private readonly DevolucaoDto _dto;

        public TiposDevolucaoComboboxViewModel(DevolucaoDto dto)
        {
            _dto = dto;

            AdicionarSemPosicionar(new List<TipoDevolucao>
            {
                new DevolucaoVenda(),
                new DevolucaoDav()
            });

            if (dto.IsDevolucaoDav)
            {
                Posicionar(x => x is DevolucaoDav);
            }
            else
            {
                Posicionar(x => x is DevolucaoVenda);
            }
        }

        public void CriarViewModel(TipoDevolucao itemSelecionado)
        {
            DisposeViewModel();

            // The chosen type's ViewModel must have a constructor taking a single DevolucaoDto and
            // must implement IDevolucaoViewModel, or this throws at run time.
            ViewModel = (IDevolucaoViewModel)Activator.CreateInstance(itemSelecionado.ViewModel, new object[] {_dto});
            ViewModel.ProjectedAsViewModel();
        }

        public IDevolucaoViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        /// <summary>
        /// Not null-guarded, so CriarViewModel must run first.
        /// </summary>
        public void ProjectedAsViewModel() => ViewModel.ProjectedAsViewModel();

        public void AtualizarDto(ref DevolucaoDto dto) => ViewModel?.AtualizarDto(ref dto);

        private void DisposeViewModel()
        {
            if(ViewModel == null) return;

            ViewModel.Dispose();
        }

        /// <summary>
        /// With no editor created yet, the list counts as valid.
        /// </summary>
        public override bool Valido => ViewModel?.Valido ?? true;

        /// <summary>
        /// A non-null editor must derive from ViewModelValidationBase or the cast throws; with no
        /// editor, an empty array is returned.
        /// </summary>
        public override string[] Pendencies => ((ViewModelValidationBase)(object)ViewModel)?.Pendencies ?? new string[0];

        public override void Dispose()
        {
            DisposeViewModel();

            base.Dispose();
        }
    }
}
