/*
 * Builds the daily-routine form from five sections: financial items, pending movements,
 * appointments, birthdays and product expiry. The constructor creates one view model per section,
 * handing each the Obter method that fills it, and then starts CarregarDados. CarregarDados runs
 * every Obter method in sequence on a worker thread and, once they finish or fail, adds one tab
 * per section on the main thread. Each Obter method asks a remote service, through
 * DadosSistema.GetService().Canal, for data in a date window built from the general configuration
 * and pushes the result into its view model. The appointments section exists only for
 * administrators, so its creation, loading and tab all sit behind the same
 * DadosSistema.IsAdministrador check.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class GerenciamentoRotinaDiariaFormulario : Formulario
    {
        #region Properties
        private readonly FinanceiroViewModel _financeiroViewModel;
        private readonly MovimentacaoViewModel _movimentacaoViewModel;
        private readonly AgendamentoViewModel _agendamentoViewModel;
        private readonly AniversarianteViewModel _aniversarianteViewModel;
        private readonly VencimentoProdutosViewModel _vencimentoProdutosViewModel;
        /// <summary>
        /// Static, so it is shared by every instance; it is true only while the worker thread of
        /// CarregarDados runs.
        /// </summary>
        public static bool Carregando { get; set; }
        #endregion //Properties

        #region Constructors
        public GerenciamentoRotinaDiariaFormulario()
        {
            // Each view model receives the method that fills it.
            _financeiroViewModel = new FinanceiroViewModel(ObterFinanceiro);
            _movimentacaoViewModel = new MovimentacaoViewModel(ObterMovimentacao);
            // For non-administrators this field stays null, which is why every later use is behind
            // the same check.
            if (DadosSistema.IsAdministrador)
                _agendamentoViewModel = new AgendamentoViewModel(ObterAgendamentos);
            _aniversarianteViewModel = new AniversarianteViewModel(ObterAniversariantes);
            // Needs an explicit Action<int> because ObterVencimentoProdutos takes the number of
            // days ahead.
            _vencimentoProdutosViewModel = new VencimentoProdutosViewModel(new Action<int>(ObterVencimentoProdutos));
            
            // Must come after all fields are assigned, because the worker thread reads them at
            // once.
            CarregarDados();
        }
        #endregion //Constructors

        #region Methods
        private void CarregarDados()
        {
            // The loader is shown on the calling thread and hidden in the finally block of the
            // worker thread.
            LoaderProcessoService.MostrarLoader("Processando...");

            // A plain thread keeps the blocking .Result calls of the Obter methods off the calling
            // thread.
            new Thread(() =>
            {
                try
                {
                    Carregando = true;
                    ObterFinanceiro();
                    // ObterMovimentacao is async void and returns at its first await, so its view
                    // model may be filled after this thread has ended and the tabs exist.
                    ObterMovimentacao();

                    if (DadosSistema.IsAdministrador)
                        ObterAgendamentos();
                    ObterAniversariantes();
                    // The first load looks 30 days ahead, the same as the method's default.
                    ObterVencimentoProdutos(30);
                }
                catch (Exception e)
                {
                    // An exception skips the remaining Obter calls; the message is shown through
                    // the main thread.
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e, "", false, false));
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                    Carregando = false;
                    // Runs even after a failure, so tabs are built with whatever data the view
                    // models hold.
                    CriarAbas();
                }
            }).Start();
        }

        private void CriarAbas()
        {
            try
            {
                // This runs on the worker thread, so the tabs are added through ThreadPrincipal.
                ThreadPrincipal.Executar(() =>
                {
                    AdicionarAba(new FinanceiroAbaViewModel(_financeiroViewModel));
                    AdicionarAba(new MovimentacaoAbaViewModel(_movimentacaoViewModel));

                    if (DadosSistema.IsAdministrador)
                        AdicionarAba(new AgendamentoAbaViewModel(_agendamentoViewModel));

                    AdicionarAba(new AniversarianteAbaViewModel(_aniversarianteViewModel));
                    AdicionarAba(new VencimentoProdutosAbaViewModel(_vencimentoProdutosViewModel));
                });
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown to the caller, here the finally block of
                // the worker thread.
                Console.WriteLine(e);
                throw;
            }
        }
        
        public void ObterFinanceiro()
        {
            // Example: with 5 days back and 10 days ahead, a call on the 20th covers the 15th at
            // the current time through the end of the 30th.
            var dataConfiguracao = DateTime.Now.AddDays(-DadosSistema.ConfiguracaoDto.Geral.DiasAtrasoGerenciamentoDiario.Valor);
            var dataFinalConfiguracao = DateTime.Now.AddDays(DadosSistema.ConfiguracaoDto.Geral.DiasFuturoGerenciamentoDiario.Valor).ToFinalDia();

            // .Result blocks until the service answers; the payments call below uses the same
            // window.
            var recebimentos = DadosSistema.GetService().Canal<IPagamentoRecebimentoRelatorioModuleService, Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>>>(service =>
                service.ObterListaDeRecebimentosEmAberto(dataConfiguracao, dataFinalConfiguracao, string.Empty, false, 99)).Result;

            var pagamentos = DadosSistema.GetService().Canal<IPagamentoRecebimentoRelatorioModuleService, Task<IEnumerable<PagamentoRecebimentoSituacaoRelatorioDto>>>(service =>
                service.ObterListaDePagamentosEmAberto(dataConfiguracao, dataFinalConfiguracao, false, 99)).Result;

            // Only items with ValorQuitado exactly 0 are kept, so partly paid items are dropped.
            _financeiroViewModel.SetarRecebimentos(recebimentos.Where(x => x.ValorQuitado.Equals(0)));
            _financeiroViewModel.SetarPagamentos(pagamentos.Where(x => x.ValorQuitado.Equals(0)));

            _financeiroViewModel.AtualizarSelecaoCommandParameter();
        }
        
        public async void ObterMovimentacao()
        {
            // Only the days-back setting applies here; the window ends at the end of today, not in
            // the future.
            var dataConfiguracao = DateTime.Now.AddDays(-DadosSistema.ConfiguracaoDto.Geral.DiasAtrasoGerenciamentoDiario.Valor);

            var saidas = await DadosSistema.GetService().Canal<IMovimentacaoSaidaRelatorioModuleService, Task<DocumentosAuxiliaresPorPeriodoDto>>(service =>
                service.DavOuDavOsOuOrcamentoPendentePorVencimento(dataConfiguracao, DateTime.Now.ToFinalDia()));

            var entradas = await DadosSistema.GetService().Canal<IMovimentacaoEntradaRelatorioModuleService, Task<DocumentosAuxiliaresPorPeriodoDto>>(service =>
                service.PedidosCompraPendentePorVencimento(dataConfiguracao, DateTime.Now.ToFinalDia()));

            _movimentacaoViewModel.SetarMovimentacoesSaida(saidas.Movimentacoes);

            _movimentacaoViewModel.SetarMovimentacoesEntrada(entradas.Movimentacoes);

            _movimentacaoViewModel.AtualizarSelecaoCommandParameter();
        }

        public void ObterAgendamentos()
        {
            var dataConfiguracao = DateTime.Now.AddDays(-DadosSistema.ConfiguracaoDto.Geral.DiasAtrasoGerenciamentoDiario.Valor);
            var dataFinalConfiguracao = DateTime.Now.AddDays(DadosSistema.ConfiguracaoDto.Geral.DiasFuturoGerenciamentoDiario.Valor).ToFinalDia();
            // The query is limited to the logged-in user's id.
            var agendamentos = DadosSistema.GetService().Canal<IAgendamentoModuleService, Task<IEnumerable<AgendamentoDto>>>(service =>
                service.ObterListaAgendamentosPeriodo(Infraestrutura.Models.DadosSistema.IdUsuario, string.Empty, dataConfiguracao, dataFinalConfiguracao)).Result;

            foreach (var agendamentoDto in agendamentos)
            {
                // Status codes are turned into display text from the Situacao list.
                agendamentoDto.DescricaoStatus = Situacao.Itens.FirstOrDefault(x => x.Codigo.Equals(agendamentoDto.Status)).Descricao;
            }
            // Appointments with status code 7 are left out.
            _agendamentoViewModel.SetarAgendamentos(agendamentos.Where(x=> x.Status != 7));
            _agendamentoViewModel.AtualizarSelecaoCommandParameter();
        }

        public void ObterAniversariantes()
        {
            // Unlike the other services, this one returns its list directly rather than as a Task.
            var aniversariantes = DadosSistema.GetService().Canal<IGerenciamentoRotinaDiariaModuleService, IEnumerable<AniversarianteDto>>(service =>
                service.ObterAniversariantesDoDia(DateTime.Now, 1));

            _aniversarianteViewModel.SetarAniversariantes(aniversariantes);
        }

        public void ObterVencimentoProdutos(int diasAVencer = 30)
        {
            // diasAVencer sets how far ahead expiry is checked; the initial load passes 30.
            var entities = DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<IEnumerable<ProdutoLoteValidadeDto>>>(x =>
                 x.ObterProdutosComValidadeEmXDias(diasAVencer, true, true));

            // .Result blocks until the service answers.
            _vencimentoProdutosViewModel.SetarVencimentoProdutos(entities.Result);
        }
        #endregion //Methods
    }
}
