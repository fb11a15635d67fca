/*
 * Backs the items tab. It tracks the data origin of the selected label setup and reports the tab
 * valid only while that origin's search list is valid. Whenever the selected setup changes, the
 * origin is cleared and its list's change event is rewired so that it raises Valido again.
 * Bindings are then refreshed. Projection runs this handler once at start.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class EtiquetaImpressaoItensViewModel : ViewModelBase<EtiquetaImpressaoViewModel>
    {
        public EtiquetaImpressaoItensViewModel(EtiquetaImpressaoViewModel etiquetaConfiguracaoViewModel) : base(etiquetaConfiguracaoViewModel)
        {
        }

        public OrigemDado OrigemDado => Model?.EtiquetasConfiguracaoComboBox?.ItemSelecionado?.OrigemComboBox.ItemSelecionado;

        private void ListaPesquisaOnAlterouEvent(object sender, IEnumerable<IDado> enumerable)
        {
            RaisePropertyChanged(() => Valido);
        }

        public override void ProjectedAsViewModel()
        {
            Model.EtiquetasConfiguracaoComboBox.AlterouItemSelecionadoEvent += EtiquetasConfiguracaoComboBoxOnAlterouItemSelecionadoEvent;
            EtiquetasConfiguracaoComboBoxOnAlterouItemSelecionadoEvent(default, default);
        }

        private void EtiquetasConfiguracaoComboBoxOnAlterouItemSelecionadoEvent(object sender, EtiquetaConfiguracaoViewModel etiquetaConfiguracaoViewModel)
        {
            if (OrigemDado.IsNull())
                return;

            OrigemDado.Limpar();
            // Removing before adding keeps exactly one subscription, even when the same origin is
            // handled again.
            OrigemDado.ListaPesquisa.AlterouEvent -= ListaPesquisaOnAlterouEvent;
            OrigemDado.ListaPesquisa.AlterouEvent += ListaPesquisaOnAlterouEvent;
            RaisePropertyChanged(() => OrigemDado);
            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// A null origin counts as invalid, so having no selected setup keeps the tab invalid.
        /// </summary>
        public override bool Valido => OrigemDado is not null && OrigemDado.ListaPesquisa.Valido;

        public override void Dispose()
        {
            if (!OrigemDado.IsNull())
            {
                OrigemDado.ListaPesquisa.AlterouEvent -= ListaPesquisaOnAlterouEvent;
            }
            base.Dispose();
        }
    }
}
