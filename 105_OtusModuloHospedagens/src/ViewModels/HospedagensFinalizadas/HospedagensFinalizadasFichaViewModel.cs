/*
 * Sheet view model for a collection of finished stays, titled "Hospedagens finalizadas". It turns
 * off the close confirmation in the constructor and again each time ParametroRetornado fires, so
 * the sheet can still close without a prompt after navigation returns a parameter.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Hospedagens.ViewModels.HospedagensFinalizadas
{
    public class HospedagensFinalizadasFichaViewModel : FichaBase<IEnumerable<HospedagemDto>, HospedagensFinalizadasViewModel>
    {
        public HospedagensFinalizadasFichaViewModel()
            : base("Hospedagens finalizadas")
        {
            DisableConfirmOnClose();

            ParametroRetornado += OnParametroRetornado;
        }

        private void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            DisableConfirmOnClose();
        }

        public override void Dispose()
        {
            // Detaches the handler added in the constructor before the base cleanup runs.
            ParametroRetornado -= OnParametroRetornado;
            base.Dispose();
        }
    }
}
