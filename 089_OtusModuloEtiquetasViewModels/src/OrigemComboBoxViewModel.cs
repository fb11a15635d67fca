/*
 * Combo box of the label data sources. A code of 0 lists all five sources and selects the first
 * one. Any other code lists only the source it maps to, so the list has a single entry.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public sealed class OrigemComboBoxViewModel : Lista<OrigemDado> {
        public OrigemComboBoxViewModel(int codigoOrigemDado) {
            if (codigoOrigemDado == 0) {
                Adicionar(new Produto());
                Adicionar(new Pessoa());
                Adicionar(new MovimentacaoObjeto());
                Adicionar(new MovimentacaoVolume());
                Adicionar(new MovimentacaoItem());
                PosicionarNoPrimeiro();
            } else {
                Adicionar(RetornarOrigemDado(codigoOrigemDado));
            }
        }

        private static OrigemDado RetornarOrigemDado(int codigoOrigemDado) {
            switch (codigoOrigemDado) {
                case 1:
                    return new Produto();
                case 2:
                    return new Pessoa();
                case 3:
                    return new MovimentacaoObjeto();
                case 4:
                    return new MovimentacaoVolume();
                // Codes 1 to 4 map as listed; any other nonzero code, such as 5 or 9, falls back
                // to MovimentacaoItem.
                default:
                    return new MovimentacaoItem();
            }
        }

        /// <summary>
        /// Valid only when the base list is valid, an item is selected, and that item's filter and
        /// the filter's combo box both exist and are valid.
        /// </summary>
        public override bool Valido {
            get { return base.Valido && PossuiItemSelecionado && !HelperObject.IsNull(ItemSelecionado.Filtro)
                && !HelperObject.IsNull(ItemSelecionado.Filtro.TipoComboBox) && ItemSelecionado.Filtro.TipoComboBox.Valido; }
        }
    }
}
