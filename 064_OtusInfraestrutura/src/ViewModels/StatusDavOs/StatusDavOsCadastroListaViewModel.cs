/*
 * Lists status DAV-OS records. Adding and editing depend on permissions and an optional callback,
 * both read from the navigation parameters. When the view closes, the callback receives the
 * selected item's DTO before the base closes it, and Dispose drops both references.
 */
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.Views.StatusDavOs;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels.StatusDavOs
{
    public class StatusDavOsCadastroListaViewModel : ListaEntity<StatusDavOsCadastroDto, StatusDavOsCadastroViewModel, IStatusDavOsCadastroModuleService, MovimentacaoSaida>
    {
        /// <summary>
        /// Set from the navigation parameters; when present, FecharView reports the selection
        /// through it.
        /// </summary>
        private SelecaoNavigateParameterCallBack<StatusDavOsCadastroDto> _callBack;
        private PermissoesStatusDavOs _permissoes;

        public StatusDavOsCadastroListaViewModel(ISessao sessao, IEntityAtivos<StatusDavOsCadastroDto, IStatusDavOsCadastroModuleService> ativos,
            IEntityInativos<StatusDavOsCadastroDto, IStatusDavOsCadastroModuleService> inativos)
            : base(sessao, typeof(StatusDavOsCadastroFichaView).Name, typeof(StatusDavOsCadastroFichaAtualizarView).Name, ativos, inativos)
        { }

        protected override bool PodeAdicionar()
        {
            // Adding is refused when the navigation parameters supply no permissions.
            return _permissoes.IsNotNull() && _permissoes.PodeAdicionar;
        }

        public override bool PodeEditar()
        {
            // Editing needs a valid selection and PodeAlterar; missing permissions make both this
            // and PodeAdicionar return false.
            return Itens.IsNotNull() && Itens.SelecionadoValido && _permissoes.IsNotNull() && _permissoes.PodeAlterar;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Entries are looked up by key. A value of another type becomes null through as, which
            // leaves the callback unused and both permission checks false.
            _callBack = navigationParameters[typeof(SelecaoNavigateParameterCallBack<StatusDavOsCadastroDto>).Name] as SelecaoNavigateParameterCallBack<StatusDavOsCadastroDto>;
            _permissoes = navigationParameters["PermissoesStatusDavOs"] as PermissoesStatusDavOs;

            base.OnParametroInformado(sender, navigationParameters);
        }

        public override void FecharView()
        {
            if (_callBack.IsNotNull())
            {
                // With no item list the callback still runs and receives null.
                _callBack.CallBack(Itens.IsNull() ? null : Itens.ObterDtoItemSelecionado());
            }

            base.FecharView();
        }

        public override void Dispose()
        {
            _callBack = null;
            _permissoes = null;
            base.Dispose();
        }
    }
}
