/*
 * A list view model for quick-menu groups that adds three commands to the inherited selection
 * list: opening a report view, duplicating the selected group, and opening an update form from a
 * separately loaded module. Duplicar reloads the selected DTO, duplicates it and opens the add
 * form. It then hooks the navigation service once, so that a later navigation back to the list
 * view carrying a GrupoMenuRapidoDto replaces the list with that single item. The report and
 * update commands share the same enablement rule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Modularity;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Modulo.GruposMenuRapido.Views;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    /// <summary>
    /// The base receives the add and update view names as the class names of those views, so
    /// navigation targets match the registered view names.
    /// </summary>
    public class GrupoMenuListaViewModel : ListaSelecaoReferencia<GrupoMenuRapidoDto, GrupoMenuViewModel, IGrupoMenuModuleService, GrupoMenu>
    {
        private readonly IModuleManager _moduleManager;

        public GrupoMenuListaViewModel(IWService service, ISessao sessao, IModuleManager moduleManager,
               IEntityAtivosFiltroGrupoMenuRapido<GrupoMenuRapidoDto, IGrupoMenuModuleService> ativos,
               IEntityInativosFiltroGrupoMenuRapido<GrupoMenuRapidoDto, IGrupoMenuModuleService> inativos)
               : base(sessao, typeof(GrupoMenuFichaAdicionarView).Name, typeof(GrupoMenuFichaAtualizarView).Name, service,
                   ativos, inativos)
        {
            _moduleManager = moduleManager;

            // Each DelegateCommand pairs an action with the predicate that decides whether the
            // command can run.
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            DuplicarCommand = new DelegateCommand(Duplicar, PodeDuplicar);
            AtualizarMenuRapidoCommand = new DelegateCommand(AtualizarMenuRapido, PodeAtualizarMenuRapido);
        }

        private void Visualizar()
        {
            // The window is maximized before the report opens, and the VoltarAction passed below
            // restores it when the report view invokes it.
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();
            var parametros = new Prism.Regions.NavigationParameters();
            parametros.Add("ItemModuloCreator", 162);
            parametros.Add("VoltarAction", new Action(() =>
            {
                HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
            }));

            Navegar("RelatorioFichaView", (result) => { }, parametros);
        }

        private bool PodeVisualizar()
        {
            // Enabled only when the user has VisualizarRelatorio on GrupoMenu, the system allows
            // Administrador or AdministradorIndustria, and PodeSelecionar() returns false.
            return
                Sessao.VerificarPermissao<GrupoMenu, VisualizarRelatorio>() &&
                DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                !PodeSelecionar();
        }

        protected async void Duplicar()
        {
            // The selected DTO is replaced by the one returned from AtualizarDtoAsync, so Duplicar
            // runs on the reloaded instance.
            var dto = Itens.Selecionado.Dto;
            var dtoBusca = await _service.Canal(service => service.AtualizarDtoAsync(dto));
            dto = dtoBusca;
            dto.Duplicar();
            Navegar(ViewAdicionarFicha, new Action<Prism.Regions.NavigationResult>(navigationResult =>
            {
                // A successful navigation switches the list state to editing.
                if (navigationResult.Result == true)
                    Itens.Estado.AlterarEdicao();
            }),
                new Prism.Regions.NavigationParameters
                {
                    {"GrupoMenuViewModel", new GrupoMenuViewModel(dto)}
                });
            // This handler is added after each Duplicar and removes itself on the first Navigated
            // event, so it acts as a one-shot listener.
            this.NavigationService.Navigated += this.NavigationServiceOnNavigated;
        }

        private void NavigationServiceOnNavigated(object sender, Prism.Regions.RegionNavigationEventArgs regionNavigationEventArgs)
        {
            base.NavigationService.Navigated -= NavigationServiceOnNavigated;

            // The as cast yields null when the parameter is not a GrupoMenuRapidoDto.
            var dto = regionNavigationEventArgs.NavigationContext.Parameters["GrupoMenuRapidoDto"] as GrupoMenuRapidoDto;

            // The handler has already been removed at this point, so a navigation to another view,
            // or one without a DTO, ends the listening.
            if (regionNavigationEventArgs.Uri.OriginalString != typeof(GrupoMenuListaView).Name || dto == null)
                return;

            // The list is cleared and then holds only the returned DTO.
            Itens.Limpar();
            Itens.Adicionar(new List<GrupoMenuRapidoDto>() { dto });
        }

        private bool PodeDuplicar()
        {
            return Sessao.VerificarPermissao<GrupoMenu, Adicionar>();
        }

        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand DuplicarCommand { get; set; }
        public ICommand AtualizarMenuRapidoCommand { get; set; }

        /// <summary>
        /// Uses the same rule as PodeVisualizar.
        /// </summary>
        private bool PodeAtualizarMenuRapido()
        {
            return
                Sessao.VerificarPermissao<GrupoMenu, VisualizarRelatorio>() &&
                DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                !PodeSelecionar();
        }

        protected void AtualizarMenuRapido()
        {
            var dto = Itens.Selecionado.Dto;

            var parametros = new Prism.Regions.NavigationParameters();
            parametros.Add("GrupoMenuRapidoDto", dto);

            // The module is loaded before navigating, so the update form's view can be reached by
            // its name.
            _moduleManager.LoadModule("AtualizacaoGrupoComplementoModulo");
            Navegar("AtualizacaoGrupoComplementoFichaView", (result) => { }, parametros);
        }
    }
}
