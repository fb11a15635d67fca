/*
 * Edits an EmailModeloDto through a TipoComboBoxViewModel built in ProjectedAsViewModel, and
 * re-raises Pendencies and Valido whenever the combo's inner ViewModel changes or is replaced.
 * ProjectedAsViewModel must run before Dispose, which reads Tipo.
 */
using System.ComponentModel;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class MalaDiretaViewModel : ViewModelDtoBase<EmailModeloDto>
    {
        public MalaDiretaViewModel() : base(new EmailModeloDto())
        {
        }

        public TipoComboBoxViewModel Tipo
        {
            get => GetProperty(() => Tipo);
            set => SetProperty(() => Tipo, value);
        }

        private void TipoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a replacement of the inner ViewModel matters; other Tipo property changes are
            // ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(TipoComboBoxViewModel.ViewModel)))
                return;

            // Removing before adding means a repeated notification for the same inner instance
            // never attaches the handler twice.
            Tipo.ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            Tipo.ViewModel.PropertyChanged += ViewModelOnPropertyChanged;

            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => Valido);
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Pendencies);
            RaisePropertyChanged(() => Valido);
        }

        #region Nova Interface - Carrega o ViewModel por Event ao clicar na Grid

        public override void ProjectedAsViewModel()
        {
            // The combo is built over this view model's Dto, then its inner ViewModel is projected
            // before both change handlers are attached.
            Tipo = new TipoComboBoxViewModel(Dto);
            Tipo.ViewModel.ProjectedAsViewModel();
            Tipo.PropertyChanged += TipoOnPropertyChanged;
            Tipo.ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        #endregion

        public override void Dispose()
        {
            // Detaches from the same Tipo and inner instance that ProjectedAsViewModel or
            // TipoOnPropertyChanged subscribed to.
            Tipo.ViewModel.Dispose();
            Tipo.PropertyChanged -= TipoOnPropertyChanged;
            Tipo.ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;

            base.Dispose();
        }
    }
}
