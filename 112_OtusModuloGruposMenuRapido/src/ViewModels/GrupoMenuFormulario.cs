/*
 * Builds the quick-menu group form with a main tab and at most one auxiliary tab chosen by group
 * type. When the main view model reports a type change, every auxiliary tab is removed, and a tab
 * for additionals, predefinitions or bonuses (price intervals) is projected, each built over the
 * form's Dto. Dispose removes the subscription.
 */
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Linq;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class GrupoMenuFormulario : FormularioEntity<GrupoMenuRapidoDto>
    {
        private readonly GrupoMenuViewModel _grupoMenuViewModel;

        public GrupoMenuFormulario(GrupoMenuRapidoDto dto) : base(dto)
        {
            _grupoMenuViewModel = new GrupoMenuViewModel(Dto);
            _grupoMenuViewModel.AlterouTipoGrupoEvent += GrupoMenuViewModelOnAlterouTipoGrupoEvent;

            AdicionarProjetarAbas(new GrupoMenuAbaViewModel(_grupoMenuViewModel));
        }

        /// <summary>
        /// A null type leaves the current tabs in place. Any other value clears the auxiliary tabs
        /// first, so a type matching none of the three branches ends with no auxiliary tab.
        /// </summary>
        private void GrupoMenuViewModelOnAlterouTipoGrupoEvent(object sender, TipoGrupoMenu tipoGrupoMenu)
        {
            if (tipoGrupoMenu.IsNull())
                return;

            // The tabs are copied into a list first, so removing them does not alter the sequence
            // being looped over.
            var abas = Abas.OfType<AbaAuxiliarViewModelBase>().ToListEmptyWhenNull();

            foreach (var aba in abas)
            {
                RemoverAba(aba);
            }

            if (tipoGrupoMenu == TipoGrupoMenu.Adicionais)
            {
                AdicionarProjetarAbas(new AdicionalGrupoAbaViewModel(new AdicionalGrupoViewModel(Dto)));
            }

            if (tipoGrupoMenu == TipoGrupoMenu.Predefinicoes)
            {
                AdicionarProjetarAbas(new PredefinicaoGrupoAbaViewModel(new PredefinicaoGrupoViewModel(Dto)));
            }

            if (tipoGrupoMenu == TipoGrupoMenu.IntevaloPrecos)
            {
                AdicionarProjetarAbas(new BonificacaoGrupoAbaViewModel(new BonificacaoGrupoViewModel(Dto)));
            }
        }

        public override void Dispose()
        {
            // Unsubscribing here stops the main view model from calling back into this form after
            // it is disposed.
            _grupoMenuViewModel.AlterouTipoGrupoEvent -= GrupoMenuViewModelOnAlterouTipoGrupoEvent;
            base.Dispose();
        }
    }
}
