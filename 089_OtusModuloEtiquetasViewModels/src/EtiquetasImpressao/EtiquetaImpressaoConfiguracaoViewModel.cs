/*
 * Exposes the data origin picked in the label setup combo box to the configuration tab, and
 * announces it again whenever the selected setup changes. Projection subscribes to the combo box
 * event and then runs the handler once by hand, so the view binds to the current origin straight
 * away.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using System.Linq.Expressions;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoConfiguracaoViewModel : ViewModelBase<EtiquetaImpressaoViewModel>
    {
        public EtiquetaImpressaoConfiguracaoViewModel(EtiquetaImpressaoViewModel etiquetaImpressaoViewModel) : base(etiquetaImpressaoViewModel)
        {
        }

        public OrigemDado OrigemDado => Model?.EtiquetasConfiguracaoComboBox?.ItemSelecionado?.OrigemComboBox.ItemSelecionado;

        public override void ProjectedAsViewModel()
        {
            Model.EtiquetasConfiguracaoComboBox.AlterouItemSelecionadoEvent += EtiquetasConfiguracaoComboBoxOnAlterouItemSelecionadoEvent;
            EtiquetasConfiguracaoComboBoxOnAlterouItemSelecionadoEvent(default, default);
        }

        private void EtiquetasConfiguracaoComboBoxOnAlterouItemSelecionadoEvent(object sender, EtiquetaConfiguracaoViewModel etiquetaConfiguracaoViewModel)
        {
            // When no setup or no origin is selected there is nothing to announce.
            if (OrigemDado.IsNull())
                return;

            RaisePropertyChanged(() => OrigemDado);
        }

        public override bool Valido => true;
    }
}
