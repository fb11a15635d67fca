/*
 * Base for data origin filters; it holds the combo box of filter types, and each subclass fills
 * that combo box in its constructor.
 */
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class FiltroViewModel
    {
        public FiltroViewModel()
        {
            TipoComboBox = new TipoComboBoxViewModel();
        }

        public TipoComboBoxViewModel TipoComboBox { get; protected set; }
    }
}
