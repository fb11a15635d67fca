/*
 * Group list screen whose base handles active and inactive records and opens the add or update
 * screens by view name; this class adds a report command. The command is enabled only with report
 * permission, an administrator role and PodeSelecionar() false. Running it maximizes the window
 * and navigates to the report view, passing the list's identifier and an action that restores the
 * window.
 */
namespace Otus.Modulo.Grupos.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Grupos;
    using MelriRa.Application.Main.Dto.Common;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Common;
    using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using Modulo.Grupos.Views;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels;
    using Otus.Infraestrutura.ViewModels.Options;
    using Prism.Regions;
    using System;

    public class GrupoListaViewModel : ListaEntity<GrupoDto, GrupoViewModel, IGrupoModuleService, Grupo>
    {
        /// <summary>
        /// The two view names given to the base are the navigation targets registered in
        /// GrupoModulo for adding and for editing a group.
        /// </summary>
        public GrupoListaViewModel(ISessao sessao,
                                                          IEntityAtivos<GrupoDto, IGrupoModuleService> ativos,
                                                          IEntityInativos<GrupoDto, IGrupoModuleService> inativos)
                                                              : base(sessao, typeof(GrupoFichaAdicionarView).Name, typeof(GrupoFichaAtualizarView).Name, ativos, inativos)
        {
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
        }

        private bool PodeVisualizar()
                                                               => DadosSistema.VerificarPermissao<ProdutoServico, VisualizarRelatorio>()
                                                                   && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria))
                                                                   && !PodeSelecionar();

        private void Visualizar()
        {
            // Maximize runs before navigation, and the VoltarAction below is the matching
            // Restaurar, so the window returns to normal size only when the report view invokes
            // that action.
            Resolucao.To<ResolucaoBase>().Maximizar();
            var parametros = new NavigationParameters
            {
                { "ItemModuloCreator", ItemModuloCreatorEnum.GrupoLista },
                { "VoltarAction", new Action(() => Resolucao.To<ResolucaoBase>().Restaurar()) }
            };

            // The result callback is empty, so a failed navigation is not reported here.
            Navegar("RelatorioFichaView", navigationResult => { }, parametros);
        }

        public System.Windows.Input.ICommand VisualizarRelatorioCommand { get; set; }
    }
}
