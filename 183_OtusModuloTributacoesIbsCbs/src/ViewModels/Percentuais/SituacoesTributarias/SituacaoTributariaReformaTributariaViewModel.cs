/*
 * Base for editors that hold a selected tax situation plus an item view model built for it.
 * Setting SituacaoTributaria raises the description change and rebuilds the item through the
 * subclass hook, OnSituacaoTributariaChanged. The item's PropertyChanged events are relayed as
 * Informacao and Valido changes. Validity and information text both come from the current item.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias
{
    public abstract class SituacaoTributariaReformaTributariaViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>
    {
        public abstract string SituacaoTributariaDescricao { get; }
        protected abstract void OnSituacaoTributariaChanged();

        protected SituacaoTributariaReformaTributariaViewModel(PercentualReformaTributariaDto percentualDto) 
            : base(percentualDto)
        {

        }

        public SituacaoTributariaReformaTributariaDto SituacaoTributaria
        {
            get => GetProperty(() => SituacaoTributaria);
            // The rebuild runs only when the value actually changes through SetProperty's
            // callback.
            set => SetProperty(() => SituacaoTributaria, value, () =>
            {
                RaisePropertyChanged(() => SituacaoTributariaDescricao);
                CriarViewModel();
            });
        }

        private void CriarViewModel()
        {
            // A null selection keeps the existing item view model and its subscription in place.
            if (HelperObject.IsNull(SituacaoTributaria))
                return;

            if (!HelperObject.IsNull(ViewModel))
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;

            // The subclass hook must assign ViewModel, since the next line subscribes to it.
            OnSituacaoTributariaChanged();

            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            // Subscribed before projecting, so changes raised while the item loads are relayed.
            ViewModel.ProjectedAsViewModel();
        }

        public override bool Valido => ViewModel.Valido;

        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Informacao);
            RaisePropertyChanged(() => Valido);
        }

        [ValidNotNull]
        public SituacaoTributariaReformaTributariaItemViewModel ViewModel
        {
            get => GetProperty(() => ViewModel);
            set => SetProperty(() => ViewModel, value);
        }

        public override void ProjectedAsViewModel()
        {
            // The CSTIBSCBSDtoNull placeholder is mapped to null, so no item view model is built
            // and the description stays null for the Required rule.
            SituacaoTributaria = HelperObject.Is<CSTIBSCBSDtoNull>(Dto.SituacaoTributaria) ? null : Dto.SituacaoTributaria;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualReformaTributariaDto = dto as PercentualReformaTributariaDto;

            if (HelperObject.IsNull(percentualReformaTributariaDto))
                return;

            // The selection is stored first, then the item view model adds its own fields to the
            // same DTO.
            percentualReformaTributariaDto.SituacaoTributaria = SituacaoTributaria;
            ViewModel.AtualizarDto(ref percentualReformaTributariaDto);

            base.AtualizarDto(ref percentualReformaTributariaDto);
        }

        public string Informacao => !HelperObject.IsNull(ViewModel) ? ViewModel.Informacao : null;

        public override void Dispose()
        {
            if (!HelperObject.IsNull(ViewModel))
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;

            ViewModel?.Dispose();

            base.Dispose();
        }
    }
}
