/*
 * Tabbed form that starts with the configuration tab and keeps its auxiliary tabs matched to the
 * chosen concentrator. When the configuration view model raises AlterouConcentradorFrentistaEvent,
 * every auxiliary tab is removed. For CompanyTec or Hiro with a frentista list, a new frentista
 * tab is then added. Dispose detaches the handler before base disposal.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class ConfiguracaoFormulario : Formulario
    {
        private readonly ConfiguracaoAbaViewModel _configuracaoAbaViewModel;

        public ConfiguracaoFormulario(ConfiguracaoAbaViewModel configuracaoAbaViewModel)
        {
            _configuracaoAbaViewModel = configuracaoAbaViewModel;

            // Subscribed here and unsubscribed in Dispose, because the view model's event would
            // otherwise keep this form referenced.
            _configuracaoAbaViewModel.ViewModel.To<ConfiguracaoViewModel>().AlterouConcentradorFrentistaEvent +=
                OnAlterouConcentradorFrentistaEvent;

            AdicionarProjetarAbas(_configuracaoAbaViewModel);
        }

        private void OnAlterouConcentradorFrentistaEvent(object sender, EventArgs e)
        {
            var concentradorFrentistaEventArgs = e as ConcentradorFrentistaEventArgs;

            // Any other EventArgs type gives null from the as-cast and is ignored.
            if (concentradorFrentistaEventArgs.IsNull()) return;

            foreach (IAbaAuxiliarViewModelBase abaAuxiliarViewModelBase in
                Abas.OfType<IAbaAuxiliarViewModelBase>().ToListEmptyWhenNull())
            {
                RemoverAba(abaAuxiliarViewModelBase as IAbaViewModelBase);
            }

            // With any other brand, or with a null frentista list, the form is left with no
            // auxiliary tab, since all of them were removed above.
            if ((concentradorFrentistaEventArgs.ConfiguracaoPosto.MarcaConcentrador ==
                 Infrastructure.Crosscutting.Enum.MarcaConcentrador.CompanyTec ||
                 concentradorFrentistaEventArgs.ConfiguracaoPosto.MarcaConcentrador ==
                 Infrastructure.Crosscutting.Enum.MarcaConcentrador.Hiro) &&
                concentradorFrentistaEventArgs.Frentistas.IsNotNull())
            {
                AdicionarAba(
                    new FrentistaAbaViewModel(new FrentistaViewModel(
                        concentradorFrentistaEventArgs.ConfiguracaoPosto,
                        concentradorFrentistaEventArgs.Frentistas)));
            }
        }

        public override void Dispose()
        {
            _configuracaoAbaViewModel.ViewModel.To<ConfiguracaoViewModel>()
                .AlterouConcentradorFrentistaEvent -=
                OnAlterouConcentradorFrentistaEvent;

            base.Dispose();
        }
    }
}
