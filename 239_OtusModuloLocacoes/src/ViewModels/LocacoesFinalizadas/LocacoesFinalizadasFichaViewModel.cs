/*
 * Ficha view model for the finished-rentals screen that passes its caption to FichaBase. It
 * disables the close confirmation once in the constructor and again each time the base raises
 * ParametroRetornado. Dispose detaches that handler before handing off to base disposal.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.Locacoes.ViewModels.LocacoesFinalizadas
{
    public class LocacoesFinalizadasFichaViewModel : FichaBase<IEnumerable<HospedagemDto>, LocacoesFinalizadasViewModel>
    {
        public LocacoesFinalizadasFichaViewModel()
            : base("Locações finalizadas")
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
            // Undoes the subscription made in the constructor, so no handler stays attached after
            // Dispose.
            ParametroRetornado -= OnParametroRetornado;

            base.Dispose();
        }
    }
}
