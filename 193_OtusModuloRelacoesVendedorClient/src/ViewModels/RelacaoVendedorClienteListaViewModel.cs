/*
 * List screen for seller–client links, built on the generic list base. It receives the
 * active-records option, and the edit view's type name as its edit target, and it adds an
 * inactive-records search option. It also offers a report command that is enabled by a session
 * permission together with a system-role check. Running the report maximizes the window and
 * navigates to RelatorioFichaView with a back action that restores the window.
 */
#region Using

using System;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesVendedorCliente;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.RelacoesVendedorCliente.Views;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class RelacaoVendedorClienteListaViewModel :
        ListaEntityAtualizar<RelacaoVendedorClienteDto, IRelacaoVendedorClienteModuleService, RelacaoVendedorClienteViewModel,
            RelacaoVendedorCliente>
    {
        private readonly ISessao _sessao;

        public RelacaoVendedorClienteListaViewModel(
            ISessao sessao,
            IWService service,
            IEntityAtivos<RelacaoVendedorClienteDto, IRelacaoVendedorClienteModuleService> ativos,
            IEntityInativos<RelacaoVendedorClienteDto, IRelacaoVendedorClienteModuleService> inativos)
            : base(sessao, service, typeof(RelacaoVendedorClienteFichaAtualizarView).Name, ativos)
        {
            _sessao = sessao;

            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);
            // DelegateCommand asks PodeVisualizar whether the report command is enabled.
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
        }

        #region Visualizar Relatório

        private bool PodeVisualizar()
        {
            // Both checks must pass. The session needs the VisualizarRelatorio permission on
            // RelacaoVendedorCliente, and DadosSistema.PodeExecutarFuncao must accept the
            // Administrador and AdministradorIndustria types.
            return _sessao.VerificarPermissao<RelacaoVendedorCliente, VisualizarRelatorio>() && 
                DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }

        private void Visualizar()
        {
            // The window is maximized before the report opens, and the VoltarAction added below
            // undoes this by calling Restaurar.
            Resolucao.To<ResolucaoBase>().Maximizar();

            var parameters = new NavigationParameters();
            parameters.Add("ItemModuloCreator", 23);
            parameters.Add("VoltarAction", new Action(() => Resolucao.To<ResolucaoBase>().Restaurar()));

            // The navigation callback is empty, so the navigation result is not examined here.
            Navegar("RelatorioFichaView", navigationResult =>
            {
            }, parameters);
        }

        public ICommand VisualizarRelatorioCommand { get; set; }
        #endregion
    }
}
