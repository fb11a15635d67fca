/*
 * Builds the selectable list of field types for one field entry. Each candidate creates its own
 * item, only the one whose code matches the entry gets the real DTO, and the initial position
 * follows that code. Item change notifications are re-raised as the list's own and detached on
 * dispose.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class CamposComboBoxViewModel : Lista<CampoBaseViewModel>
    {
        public CamposComboBoxViewModel(IEnumerable<CampoBaseViewModel> itens, CampoEtiquetaDto dto)
        {
            foreach (var item in itens)
            {
                // Example: with dto.CodigoCampo 3, the candidate with Codigo 3 is created over dto
                // so its edits land there, while every other candidate gets a fresh empty DTO.
                var dtoTmp = item.Codigo == dto.CodigoCampo ? dto : new CampoEtiquetaDto();
                var itemTmp = item.Criar(dtoTmp);
                itemTmp.PropertyChanged += NovoItemOnPropertyChanged;
                Adicionar(itemTmp);
            }
            // Code 0 is taken as an entry with no field chosen yet, so the first item is selected.
            if (dto.CodigoCampo == 0)
            {
                PosicionarNoPrimeiro();
            }
            else
            {
                Posicionar(x => x.Codigo == dto.CodigoCampo);
            }
        }

        private void NovoItemOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged();
        }

        public override void Dispose()
        {
            // Every item is unhooked before base disposal, so later item changes no longer reach
            // this list.
            foreach (var item in Itens)
            {
                item.PropertyChanged -= NovoItemOnPropertyChanged;
            }
            base.Dispose();
        }
    }
}
