/*
 * Drives the kit list screen. The base handles the active and inactive lists and opens the add and
 * update screens by view name, and this class adds a command that opens the report screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Collections;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Behaviors;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitListaViewModel : ListaReferenciaAtualizar<KitDto, KitViewModel, IKitModuleService, Kit>
    {
        public KitListaViewModel(ISessao sessao, IWService service,
            IEntityAtivos<KitDto, IKitModuleService> ativos,
            IEntityInativos<KitDto, IKitModuleService> inativos) : base(sessao, "KitFichaAdicionarView",
            "KitFichaAtualizarView", service, ativos, inativos)
        {
            // PodeVisualizar serves as the command's can-execute check, so the command stays
            // disabled unless all of its conditions hold.
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
        }

        public ICommand VisualizarRelatorioCommand { get; set; }

        /// <summary>
        /// Requires three conditions: the report-view permission on Kit, one of the two
        /// administrator functions, and the list not being in selection mode.
        /// </summary>
        private bool PodeVisualizar()
        {
            return
                DadosSistema.VerificarPermissao<Kit, VisualizarRelatorio>()
                && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria))
                && !PodeSelecionar();
        }

        /// <summary>
        /// Maximizes the resolution before navigating to the report screen and passes a back action
        /// that restores it, so leaving the report puts the window back to its previous size.
        /// </summary>
        private void Visualizar()
        {
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();
            var parameters = new NavigationParameters
            {
                {"ItemModuloCreator", 47},
                {"VoltarAction", new Action(() =>
                {
                    HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
                })}
            };
            Navegar("RelatorioFichaView", navigationResult =>
            {

            }, parameters);
        }

    }
}
