/*
 * Drives the accounts-payable list screen by plugging payment-specific add, update and settlement
 * views into the shared ListaPagamentoRecebimento base, and adds commands for a report,
 * attachments and a boleto view. Each command puts its data into NavigationParameters and hands
 * them to the base Navegar, so the target view receives either a DTO or a view model built here
 * for the chosen row. The permission properties combine Sessao rights with the row selection held
 * in Itens, so PodeQuitar, PodeEstornar and PodeAdicionar change as the user ticks rows. When the
 * screen is opened from the daily routine screen, an incoming search text is applied and run
 * before the base handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.NaturezasLancamentosFinanceiro;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.Views;
using Otus.Modulo.Pagamentos.Views;
using Prism.Regions;
using Crosscutting = MelriRa.Infrastructure.Crosscutting;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    /// <summary>
    /// The generic arguments bind the shared list to PagamentoDto rows wrapped in
    /// PagamentoViewModel, the payment module service, and the Pagamento module used in the
    /// permission checks below.
    /// </summary>
    public class PagamentoListaViewModel : ListaPagamentoRecebimento<PagamentoDto, PagamentoViewModel, IPagamentoModuleService, Crosscutting.Module.Pagamento>
    {
        /// <summary>
        /// The add and update view names come from typeof(...).Name, while the settlement and
        /// report views are named by string literals, so renaming those views means changing these
        /// strings too.
        /// </summary>
        public PagamentoListaViewModel(ISessao sessao,
                                       IWService service,
                                       IEntityAtivosFiltroPagarReceber<PagamentoDto, IPagamentoModuleService> ativos,
                                       IEntityInativosFiltroPagarReceber<PagamentoDto, IPagamentoModuleService> inativos,
                                       IEntityFiltroAvancadoPagarReceber<PagamentoDto, IPagamentoModuleService> filtroAvancado,
                                       IImpressaoRelatorioService impressaoRelatorioService)
            : base(sessao, typeof (PagamentoFichaAdicionarView).Name, typeof (PagamentoFichaAtualizarView).Name, service, ativos, inativos, filtroAvancado, "QuitacaoPagamentoFichaView", impressaoRelatorioService)
        {
            // Only the report command has a CanExecute predicate; the attachment and boleto
            // commands have none.
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            AnexoCommand = new DelegateCommand(Anexar);
            MostrarBoletoCommand = new DelegateCommand<PagamentoDto>(MostrarBoleto);
        }

        /// <summary>
        /// Receives the row as the command parameter and silently ignores a null row or one without
        /// boleto data.
        /// </summary>
        private void MostrarBoleto(PagamentoDto dto)
        {
            if (dto == null || !dto.TemDadosBoleto)
            {
                return;
            }

            // The boleto view model is built here from the DTO and passed under a key named after
            // its type.
            var parameters = new NavigationParameters
            {
                { "BoletoPagamentoViewModel", new BoletoPagamentoViewModel(dto) }
            };
            // The navigation result is not inspected.
            Navegar(typeof(BoletoPagamentoFichaView).Name, navigationResult => { }, parameters);
        }

        public string ToolTipPesquisa
        {
            get
            {
                return "Aqui você pode pesquisar por:\n" +
                       "Documento, qualquer palavra da descrição, qualquer palavra do nome, telefones, cpf, cnpj da pessoa, entre outros...\n\n" +
                       "Você ainda pode fazer combinações de pesquisa, por exemplo:\n" +
                       "Digite 'qualquer palavra do nome + documento' para retornar cadastros que combinem essas palavras";
            }
        }

        /// <summary>
        /// Only a navigation title containing the daily-routine text prefills the first search
        /// option and runs the search; any other title goes straight to the base handler.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            if ((navigationParameters["Titulo"] as string).Contains("Gerenciamento de rotina diária"))
            {
                var pesquisa = navigationParameters["InformacaoPesquisa"] as string;
                // Restores the layout through the Resolucao helper, undoing a maximize such as the
                // one Visualizar performs.
                HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();

                if (!string.IsNullOrEmpty(pesquisa))
                {
                    Pesquisa.Opcoes.First().Informacao = HelperString.ToStringEmptyWhenNull(pesquisa);
                    // The search runs while the text is still in the box, and only afterwards is
                    // the box cleared for a text that is a non-default object id, so the results
                    // stay but the text does not.
                    Pesquisa.Contexto.PesquisarCommand.Execute(1);

                    if (!HelperString.IsObjectIdDefaultOrEmpty(pesquisa))
                    {
                        Pesquisa.Opcoes.First().Informacao = string.Empty;
                    }
                }
            }

            // The base handling always runs last, whether or not the search was applied.
            base.OnParametroInformado(sender, navigationParameters);
        }

        private void Visualizar()
        {
            // Maximizes before opening the report and passes a VoltarAction that restores the
            // layout when the report view invokes it.
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();
            var parameters = new NavigationParameters
            {
                {"ItemModuloCreator", 37},
                {
                    "VoltarAction", new Action(() =>
                    {
                        HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
                    })
                }
            };

            Navegar("RelatorioFichaView", navigationResult => { }, parameters);
        }

        private bool PodeVisualizar()
        {
            // Requires the visualize-report right, an Administrador or AdministradorIndustria
            // role, and PodeSelecionar being false.
            return Sessao.VerificarPermissao<Crosscutting.Module.Pagamento, VisualizarRelatorio>() && DadosSistema.PodeExecutarFuncao(typeof (Administrador), typeof (AdministradorIndustria)) && !PodeSelecionar();
        }

        protected override bool PodeAdicionar()
        {
            // Adding is blocked while the list is not loaded or any row is ticked; an empty list
            // passes All and defers to the base rule.
            return Itens == null ? false :
                   Itens.Data.All(x => !x.Selecionado) && base.PodeAdicionar();
        }

        public override bool PodeQuitar
        {
            get
            {
                // Needs the PermitirQuitar right and at least one ticked row, and every ticked row
                // must be active and either Atrasada or Pendente; a single Quitada row among three
                // ticked ones disables settlement.
                if (!Sessao.VerificarPermissao<Crosscutting.Module.Pagamento, PermitirQuitar>()) return false;
                if (Itens == null) return false;
                var items = Itens.Data.Where(a => a.Selecionado).ToListEmptyWhenNull();
                return items.Any() ? items.All(a => (HelperObject.Is<Atrasada>(a.Situacao) || HelperObject.Is<Pendente>(a.Situacao)) && a.Ativo) : false;
            }
        }

        public override bool PodeEstornar
        {
            get
            {
                if (!Sessao.VerificarPermissao<Crosscutting.Module.Pagamento, PermitirEstornar>()) return false;
                // Reversal looks at the single Selecionado row, not at the ticked rows, and is
                // allowed only when that row is Quitada.
                if (HelperObject.IsNull(Itens) || !Itens.SelecionadoValido) return false;
                return HelperObject.Is<Quitada>(Itens.Selecionado.Situacao);
            }
        }

        public override bool PodeVisualizarInformacoesGerenciais
        {
            get { return DadosSistema.PodeVisualizarInformacoesGerenciaisPagamento; }
        }

        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand AnexoCommand { get; set; }

        public ICommand MostrarBoletoCommand { get; set; }

        private void Anexar()
        {
            var parameters = new NavigationParameters
            {
                {"Dto", Itens.Selecionado.Dto},
                {"PagamentoAnexosViewModel", new PagamentoAnexosViewModel(Itens.Selecionado.Dto)},
            };

            Navegar(typeof(PagamentoAnexosFichaView).Name, navigationResult => { }, parameters);
            // The handler is attached after navigation is requested and detaches itself on the
            // first Navigated event it receives.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            NavigationService.Navigated -= NavigationServiceOnNavigated;
        }

        protected override IEnumerable<PagamentoRecebimentoDto> ObterPagamentosRecebimentosParaQuitar()
        {
            // Feeds the base settlement flow with the DTOs of all ticked rows, the same set
            // PodeQuitar checked; ToList fixes that set, so later ticking does not change it.
            return Itens.Data.Where(a => a.Selecionado).Select(x => x.Dto).Cast<PagamentoRecebimentoDto>().ToList();
        }
    }
}
