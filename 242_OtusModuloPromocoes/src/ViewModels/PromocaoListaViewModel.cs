/*
 * List screen for promotions, linked by type name to the add view and the edit view. It adds a
 * report command that is gated by permission and role checks. If navigation supplied a
 * product-service parameter, the selected promotion is loaded through a service call that
 * completes it with that data, instead of through the base lookup.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.Models;
using Prism.Regions;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoListaViewModel : ListaReferenciaAtualizar<PromocaoDto, PromocaoViewModel, IPromocaoModuleService, Promocao>
    {
        /// <summary>
        /// Set from navigation parameters. A non-null value switches ObterDtoItemSelecionado to the
        /// service path.
        /// </summary>
        private ParametroAtualizarDtoSelecionadoComProdutoServico _parametroDtoSelecionado;
        private readonly IWService _service;
        public PromocaoListaViewModel(ISessao sessao, IWService service, IEntityAtivos<PromocaoDto, IPromocaoModuleService> ativos, IEntityInativos<PromocaoDto, IPromocaoModuleService> inativos)
            : base(sessao, typeof(Views.PromocaoFichaAdicionarView).Name,
            typeof(Views.PromocaoFichaAtualizarView).Name, service, ativos, inativos)
        {
            _service = service;
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
        }

        private bool PodeVisualizar()
        {
            // The report is offered only with the VisualizarRelatorio permission on Promocao,
            // after the role check for Administrador and AdministradorIndustria, and while
            // PodeSelecionar returns false.
            return DadosSistema.VerificarPermissao<Promocao, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                   !PodeSelecionar();
        }

        private void Visualizar()
        {
            // The screen is maximized before the report opens. VoltarAction restores it, so going
            // back from the report undoes the maximize.
            Resolucao.To<ResolucaoBase>().Maximizar();

            var navigationParameters = new NavigationParameters
            {
                {"ItemModuloCreator", 28},
                {"VoltarAction", new Action(() => Resolucao.To<ResolucaoBase>().Restaurar())}
            };

            // The navigation callback ignores the result.
            Navegar("RelatorioFichaView", navigationResult => { }, navigationParameters);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Stored before the base handler runs, so the value is already in place for anything
            // that base processing triggers. The as-cast leaves it null when the entry has another
            // type.
            _parametroDtoSelecionado = navigationParameters[typeof(ParametroAtualizarDtoSelecionadoComProdutoServico).Name] as ParametroAtualizarDtoSelecionadoComProdutoServico;
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override async Task<PromocaoDto> ObterDtoItemSelecionado()
        {
            // With the parameter present, the selected item's DTO goes to
            // AtualizarDtoComProdutoServicoAsync, and the service's result is returned.
            if (_parametroDtoSelecionado.IsNotNull()) return await _service.Canal<IPromocaoModuleService, Task<PromocaoDto>>(servico => servico.AtualizarDtoComProdutoServicoAsync(Itens.ObterDtoItemSelecionado()));

            return await base.ObterDtoItemSelecionado();
        }

        public ICommand VisualizarRelatorioCommand { get; set; }
    }
}
