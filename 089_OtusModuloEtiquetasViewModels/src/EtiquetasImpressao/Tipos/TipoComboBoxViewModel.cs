/*
 * Combo-box list of Filtro options that counts as valid only when the base list is valid, an item
 * is selected and that item's ViewModel is not null.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class TipoComboBoxViewModel : Lista<Filtro>
    {
        public override bool Valido => 
            base.Valido && this.PossuiItemSelecionado && !HelperObject.IsNull(this.ItemSelecionado.ViewModel);
    }
}
