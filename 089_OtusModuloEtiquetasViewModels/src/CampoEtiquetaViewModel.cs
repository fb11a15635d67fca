/*
 * Wraps a CampoEtiquetaDto and, once ProjectedAsViewModel runs, builds a combo box of field
 * options from the supplied candidates and re-raises its change notifications as its own. DTO
 * updates, validity and disposal all go through that combo box and its selected item, so
 * ProjectedAsViewModel must run before AtualizarDto or Valido are used.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class CampoEtiquetaViewModel : ViewModelDtoBase<CampoEtiquetaDto>
    {
        private readonly IEnumerable<CampoBaseViewModel> _campos;

        /// <summary>
        /// The campos argument is only stored here and must be non-null by the time
        /// ProjectedAsViewModel runs, because the combo box constructor enumerates it.
        /// </summary>
        public CampoEtiquetaViewModel(CampoEtiquetaDto dto, IEnumerable<CampoBaseViewModel> campos = null) : base(dto)
        {
            _campos = campos;
        }

        public CamposComboBoxViewModel CamposComboBox { get; set; }

        public override void ProjectedAsViewModel()
        {
            CamposComboBox = new CamposComboBoxViewModel(_campos, Dto);
            // Changes in the combo box bubble up through this handler; Dispose detaches it.
            CamposComboBox.PropertyChanged += CamposComboBoxOnPropertyChanged;
        }

        private void CamposComboBoxOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
           RaisePropertyChanged();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoModel = dto as CampoEtiquetaDto;
            // A DTO of another type is ignored and left untouched.
            if (dtoModel.IsNull()) return;

            // The selected field item writes its values into the given DTO object.
            CamposComboBox.ItemSelecionado.AtualizarDto(dtoModel);
        }
        public override bool Valido { get { return CamposComboBox.ItemSelecionado.Valido; } }

        public override void Dispose()
        {
            // CamposComboBox is still null if ProjectedAsViewModel never ran, so the handler and
            // combo box are only released when it exists.
            if (!CamposComboBox.IsNull())
            {
                CamposComboBox.PropertyChanged -= CamposComboBoxOnPropertyChanged;
                CamposComboBox.Dispose();
            }
            base.Dispose();
        }

    }
}
