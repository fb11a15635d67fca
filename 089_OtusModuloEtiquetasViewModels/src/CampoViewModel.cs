/*
 * Keeps the list of label field view models in step with the data source selected in the
 * configuration's origin combo box. Each new field is built from that source's field list and
 * subscribed, so that any change in a field raises this view model's own change notification.
 * Switching the source unsubscribes and clears every field. Saving puts the fields' DTOs into the
 * configuration DTO, and Dispose removes both kinds of subscription.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class CampoViewModel :
        ViewModelDetalheBase<CampoEtiquetaViewModel, CampoListaManutencaoDetalheViewModel, CampoFichaManutencaoDetalheViewModel> {
        private readonly EtiquetaConfiguracaoViewModel _configuracao;

        public CampoViewModel(
            List<CampoEtiquetaViewModel> dto, EtiquetaConfiguracaoViewModel configuracao) : base(dto) {
            _configuracao = configuracao;
            // The configuration is shared with other view models, so this handler is removed in
            // Dispose; otherwise the combo box keeps referencing this instance.
            _configuracao.OrigemComboBox.AlterouItemSelecionadoEvent += OrigemComboBoxOnAlterouItemSelecionadoEvent;
        }

        #region IViewModelDetalheBase Members

        /// <summary>
        /// A new field takes its choices from whichever origin is selected at the moment it is
        /// created.
        /// </summary>
        protected override CampoEtiquetaViewModel CriarDto() {
            var vm = new CampoEtiquetaViewModel(
                new MelriRa.Application.Main.Dto.Auxiliares.Etiquetas.CampoEtiquetaDto(),
                _configuracao.OrigemComboBox.ItemSelecionado.Campos.Itens);
            vm.PropertyChanged += CampoOnPropertyChanged;
            return vm;
        }

        #endregion

        #region Eventos

        private void CampoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs) {
            RaisePropertyChanged();
        }

        private void OrigemComboBoxOnAlterouItemSelecionadoEvent(object sender, OrigemDado origemDado) {
            foreach (var item in ListaDetalheViewModel.Itens) {
                // Each field is unsubscribed before the list is cleared, so removed fields no
                // longer forward their changes here.
                item.PropertyChanged -= CampoOnPropertyChanged;
            }
            ListaDetalheViewModel.Limpar();
        }

        #endregion

        #region Métodos

        public override void AtualizarDto<T>(ref T dto) {
            var configuracao = dto as MelriRa.Application.Main.Dto.Auxiliares.Etiquetas.EtiquetaConfiguracaoDto;
            // Returns without changes when the given DTO is not a label configuration DTO.
            if (HelperObject.IsNull(configuracao))
                return;

            // The assigned value is a deferred LINQ query over the current fields, so it is
            // evaluated when it is read, not here.
            configuracao.Campos = Dto.Select(x => x.Dto);
            base.AtualizarDto(ref configuracao);
        }

        public override void Dispose() {
            foreach (var item in ListaDetalheViewModel.Itens) {
                item.PropertyChanged -= CampoOnPropertyChanged;
            }
            _configuracao.OrigemComboBox.AlterouItemSelecionadoEvent -= OrigemComboBoxOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }

        #endregion
    }
}
