/*
 * Abstract parent that owns the selected tax situation and the item view model for that situation.
 * Setting SituacaoTributaria raises the description change and rebuilds the item. The old item is
 * unhooked, the subclass's OnSituacaoTributariaChanged assigns the new one, and that item is
 * hooked and projected. Every PropertyChanged from the item re-raises Informacao and Valido here.
 * AtualizarDto writes the situation, then the item's fields, then the base fields.
 */
using System.ComponentModel;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public abstract class SituacaoTributariaViewModel : ViewModelDtoBase<PercentualDto>
    {
        [ValidNotNull]
        public SituacaoTributariaItemViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public SituacaoTributariaDto SituacaoTributaria
        {
            get { return GetProperty(() => SituacaoTributaria); }
            set
            {
                // This callback is where the description refresh and the item rebuild happen, so
                // assigning the property directly is what swaps the item.
                SetProperty(() => SituacaoTributaria, value, () =>
                {
                    RaisePropertyChanged(() => SituacaoTributariaDescricao);
                    CriarViewModel();
                });
            }
        }

        public abstract string SituacaoTributariaDescricao { get; }

        protected SituacaoTributariaViewModel(PercentualDto percentualDto)
            : base(percentualDto)
        {
            
        }

        private void CriarViewModel()
        {
            // A null situation keeps whatever item already exists rather than clearing it.
            if (HelperObject.IsNull(SituacaoTributaria))
                return;

            // The old item is unhooked so its later changes no longer refresh this parent.
            if (HelperObject.IsNotNull(ViewModel))
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;

            // Subclasses must assign a non-null ViewModel here, because the next line subscribes
            // to it without a check.
            OnSituacaoTributariaChanged();

            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;

            // Projection runs after subscribing, so property changes raised while the item builds
            // its fields already reach ViewModelOnPropertyChanged.
            ViewModel.ProjectedAsViewModel();
        }

        protected abstract void OnSituacaoTributariaChanged();

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any change in the item, whatever its property name, can alter the summary text and
            // validity, so both are re-raised.
            RaisePropertyChanged(() => Informacao);
            RaisePropertyChanged(() => Valido);
        }

        public string Informacao
        {
            get
            {
                // Null until a situation has been set and an item created.
                if (HelperObject.IsNotNull(ViewModel))
                    return ViewModel.Informacao;

                return null;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // A CSTICMSDtoNull stored in the dto is turned into null, so CriarViewModel returns
            // early and no item is built.
            SituacaoTributaria = HelperObject.Is<CSTICMSDtoNull>(Dto.SituacaoTributaria) ? null : Dto.SituacaoTributaria;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            if (HelperObject.IsNull(percentualDto))
                return;

            percentualDto.SituacaoTributaria = SituacaoTributaria;

            // Requires an item: with no situation set, ViewModel is null and this call is
            // dereferenced. The situation is written before the item adds its percentages.
            ViewModel.AtualizarDto(ref percentualDto);

            base.AtualizarDto(ref percentualDto);
        }

        public override void Dispose()
        {
            // Unhooks before disposing, so the disposed item cannot raise into this parent.
            if (HelperObject.IsNotNull(ViewModel))
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;

            ViewModel?.Dispose();

            base.Dispose();
        }
    }
}
