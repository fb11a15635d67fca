/*
 * Drives a customer-relationship form that combines report and chart tabs with tabs about one
 * selected customer. The constructor builds one child view model per report and hands most of them
 * this class's Obter* methods as callbacks, so a child can re-query with its own filters. It then
 * hooks the customer-selection events and starts a background thread. That thread calls each
 * Obter* method with default ranges; each method blocks on a service call and pushes the result
 * into its child view model. When the thread finishes, the report tabs are added on the main
 * thread. Selecting a customer swaps in eight customer-specific tabs, and removing the customer
 * takes them away again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Produtos;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class RelacionamentoClienteFormulario : FormularioEditavel<RelacionamentoClienteDto>
    {
        /// <summary>
        /// Service gateway from DadosSistema. Every Obter* method reaches the backend through its
        /// generic Canal call, naming the service contract first and the result type second.
        /// </summary>
        private readonly IWService _service;
        private readonly ContatoPosVendaViewModel _contatosViewModel;
        private readonly MalaDiretaViewModel _malaDiretaViewModel;
        private readonly GraficosTopDezViewModel _graficosTopDezViewModel;
        private readonly GraficosClientesViewModel _graficosClientesViewModel;
        private readonly GraficosPicoVendasViewModel _graficosHorarioPicoViewModel;
        private readonly GraficosHospedagensViewModel _graficosHospedagensViewModel;
        private readonly TicketMedioViewModel _ticketMedioViewModel;
        private readonly ClientesDeixaramComprarViewModel _clientesDeixaramComprarViewModel;
        private readonly CreditoViewModel _creditoViewModel;
        /// <summary>
        /// Customer-selection view model. Its SelecionouPessoaEvent and RemoveuPessoaEvent decide
        /// when the customer-specific tabs are built or torn down.
        /// </summary>
        private readonly SelecaoClienteViewModel _viewModel;
        private readonly UltimaVendaProdutoViewModel _ultimaVendaProdutosViewModel;
        private readonly ClientesPagaramDividaViewModel _clientesPagaramDividaViewModel;
        /// <summary>
        /// Navigation object from the caller. It is also handed to the post-sale contacts view
        /// model.
        /// </summary>
        public readonly NavigationBase _navigation;

        public RelacionamentoClienteFormulario(RelacionamentoClienteDto dto, NavigationBase navigation) : base(dto)
        {
            _navigation = navigation;
            _service = DadosSistema.GetService();
            // Each child view model gets a method group of this class as a delegate. Later
            // refreshes from that child run the same fetch code as the initial load.
            _contatosViewModel = new ContatoPosVendaViewModel(ObterAgendamentos, _navigation);
            _malaDiretaViewModel = new MalaDiretaViewModel();
            _graficosTopDezViewModel = new GraficosTopDezViewModel(ObterVendasClientes, ObterVendasProdutos, ObterVendedoresMaisVendem);
            _graficosClientesViewModel = new GraficosClientesViewModel();
            _graficosHorarioPicoViewModel = new GraficosPicoVendasViewModel(ObterVendasPeriodo);
            // The lodging charts exist only when DadosSistema.IsHotel is true; otherwise the field
            // stays null. CarregarDados and CriarAbas() test the same flag before touching it.
            if (DadosSistema.IsHotel)
                _graficosHospedagensViewModel = new GraficosHospedagensViewModel(ObterHospedagens);
            _clientesDeixaramComprarViewModel = new ClientesDeixaramComprarViewModel(ObterClientesQueDeixaramDeComprar);
            _creditoViewModel = new CreditoViewModel();
            _ultimaVendaProdutosViewModel = new UltimaVendaProdutoViewModel(ObterUltimaVendaProdutos);
            _clientesPagaramDividaViewModel = new ClientesPagaramDividaViewModel(ObterClientesPagaramDivida);
            _ticketMedioViewModel = new TicketMedioViewModel(ObterTicketMedio);

            // Built from the same dto passed to the base form, so the selection view model starts
            // from the form's current customer data.
            _viewModel = new SelecaoClienteViewModel(dto);
            _viewModel.SelecionouPessoaEvent += ViewModelOnSelecionouPessoaEvent;
            _viewModel.RemoveuPessoaEvent += ViewModelOnRemoveuPessoaEvent;

            // Called last in the constructor because the background thread writes into every child
            // view model created above.
            CarregarDados();
        }

        /// <summary>
        /// Static, so the flag is shared by all instances of this form. CarregarDados sets it to
        /// true while the initial load thread runs.
        /// </summary>
        public static bool Carregando { get; set; }

        /// <summary>
        /// Fires when a customer is picked; the event's dto carries everything the customer tabs
        /// are built from.
        /// </summary>
        private void ViewModelOnSelecionouPessoaEvent(object sender, RelacionamentoClienteDto relacionamentoClienteDto)
        {
            CriarAbas(relacionamentoClienteDto);
        }

        /// <summary>
        /// Reverses CriarAbas(dto): it reactivates the auxiliary tabs that selection deactivated,
        /// then removes each customer-specific tab type.
        /// </summary>
        private void ViewModelOnRemoveuPessoaEvent(object sender, RelacionamentoClienteDto relacionamentoClienteDto)
        {
            foreach (var aba in Abas.OfType<IAbaAuxiliarViewModelBase>())
            {
                aba.Ativar();
            }

            // Each call targets the first tab of one type. The list matches the eight types that
            // CriarAbas(dto) adds.
            RemoverAba(Abas.FirstOrDefault(aba => aba is FichaCadastralAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is AgendamentosAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is FinanceiroAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is ReceberAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is PagarAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is ContratosAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is MovimentacaoAcumuladaProdutoAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is HistoricoMovimentacaoAbaViewModel));
        }

        /// <summary>
        /// Rebuilds the customer-specific tabs for a newly selected customer. Auxiliary tabs are
        /// deactivated first, and any customer tabs from an earlier selection are removed before
        /// the new set is added, so a second selection replaces the tabs instead of stacking a
        /// duplicate set.
        /// </summary>
        private void CriarAbas(RelacionamentoClienteDto dto)
        {
            foreach (var aba in Abas.OfType<IAbaAuxiliarViewModelBase>())
            {
                aba.Desativar();
            }

            RemoverAba(Abas.FirstOrDefault(aba => aba is FichaCadastralAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is AgendamentosAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is FinanceiroAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is ReceberAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is PagarAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is ContratosAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is MovimentacaoAcumuladaProdutoAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(aba => aba is HistoricoMovimentacaoAbaViewModel));

            // Each tab wraps a view model fed from one part of the dto: Pessoa, Agendamentos,
            // HistoricoRecebimentos, HistoricoPagamentos, Contratos, HistoricoAcumuladoProduto and
            // HistoricoMovimentacoes. The financial tab receives the whole dto.
            this.AdicionarProjetarAbas(
                    new FichaCadastralAbaViewModel(new FichaCadastralViewModel(dto.Pessoa)),
                    new AgendamentosAbaViewModel(new AgendamentosViewModel(dto.Agendamentos)),
                    new FinanceiroAbaViewModel(new FinanceiroViewModel(dto)),
                    new ReceberAbaViewModel(new ReceberViewModel(dto.HistoricoRecebimentos)),
                    new PagarAbaViewModel(new PagarViewModel(dto.HistoricoPagamentos)),
                    new ContratosAbaViewModel(new ContratosViewModel(dto.Contratos)),
                    new MovimentacaoAcumuladaProdutoAbaViewModel(new MovimentacaoAcumuladaProdutoViewModel(dto.HistoricoAcumuladoProduto)),
                    new HistoricoMovimentacaoAbaViewModel(new HistoricoMovimentacaoViewModel(dto.HistoricoMovimentacoes))
            );
            // Points the selected index at the tab whose ViewModel is the SelecaoClienteViewModel,
            // so that tab is the one shown after the new tabs are added.
            AbaSelecionada = Abas.IndexOf(Abas.FirstOrDefault(x => x.ViewModel is SelecaoClienteViewModel));
        }

        public override void Dispose()
        {
            // Detaches the selection handler from _viewModel before the base form disposes.
            _viewModel.SelecionouPessoaEvent -= ViewModelOnSelecionouPessoaEvent;
            base.Dispose();
        }

        /// <summary>
        /// Runs the initial data load off the calling thread behind a loader message. Each Obter*
        /// call blocks on Task.Result, so doing this on the UI thread would freeze the screen for
        /// the whole sequence.
        /// </summary>
        private void CarregarDados()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // The calls run one after another on a single thread. An exception in any of them
            // skips every call after it, and those view models keep no data from the initial load.
            new System.Threading.Thread(() => 
            {
                try
                {
                    Carregando = true;
                    
                    // Today's appointments, from today's date up to the value of
                    // DateTime.Today.ToFinalDia(), with an empty id.
                    ObterAgendamentos(DateTime.Today.Date, DateTime.Today.ToFinalDia(), string.Empty);
                    // Most charts default to a seven-day window ending today, e.g. AddDays(-7)
                    // from today gives the same weekday one week earlier.
                    ObterVendasProdutos(DateTime.Today.AddDays(-7), DateTime.Today);
                    ObterVendasClientes(DateTime.Today.AddDays(-7), DateTime.Today);
                    ObterVendedoresMaisVendem(DateTime.Today.AddDays(-7), DateTime.Today);
                    ObterClientesInadimplentes();
                    ObterClientesFisicosJuridicos();
                    // The inactive-customers report starts with the default day count that
                    // ClientesDeixaramComprarViewModel itself declares.
                    ObterClientesQueDeixaramDeComprar(ClientesDeixaramComprarViewModel.DiasPadrao);
                    // The flags fill the hourly and weekday peak charts but leave the monthly peak
                    // chart unset on the initial load.
                    ObterVendasPeriodo(DateTime.Today.AddDays(-7), DateTime.Today, true, true, false);
                    ObterItensCreditoDebitoCliente();
                    if (DadosSistema.IsHotel)
                        ObterHospedagens(DateTime.Today.AddDays(-7), DateTime.Today, true, false, false);
                    // The average-ticket report starts with an origin whose Codigo is 99.
                    ObterTicketMedio(DateTime.Today.AddDays(-7), DateTime.Today, new CodigoDescricaoDto { Codigo = 99 });
                }
                catch (Exception e)
                {
                    // The error display is marshalled to the main thread, since this catch block
                    // runs on the background thread.
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(e);
                    });
                }
                finally
                {
                    // The finally block hides the loader, clears Carregando and adds the report
                    // tabs even when a fetch threw. The tabs then show whatever data was loaded
                    // before the failure.
                    LoaderProcessoService.EsconderLoader();
                    Carregando = false;
                    // Tab creation is marshalled to the main thread. The parameterless CriarAbas
                    // overload adds the fixed report tabs, not the customer tabs.
                    ThreadPrincipal.Executar(()=> CriarAbas());
                }
            }).Start();
        }

        /// <summary>
        /// Adds the report tabs in a fixed order, with the customer-selection tab last. The lodging
        /// tab is included only for hotels, matching the constructor.
        /// </summary>
        private void CriarAbas()
        {
            this.AdicionarProjetarAbas(new ContatoPosVendaAbaViewModel(_contatosViewModel));
            this.AdicionarProjetarAbas(new MalaDiretaAbaViewModel(_malaDiretaViewModel));
            this.AdicionarProjetarAbas(new GraficosTopDezAbaViewModel(_graficosTopDezViewModel));
            this.AdicionarProjetarAbas(new GraficosClientesAbaViewModel(_graficosClientesViewModel));
            this.AdicionarProjetarAbas(new GraficosPicoVendasAbaViewModel(_graficosHorarioPicoViewModel));
            if (DadosSistema.IsHotel)
                this.AdicionarProjetarAbas(new GraficosHospedagensAbaViewModel(_graficosHospedagensViewModel));
            this.AdicionarProjetarAbas(new ClientesDeixaramComprarAbaViewModel(_clientesDeixaramComprarViewModel));
            this.AdicionarProjetarAbas(new UltimaVendaProdutoAbaViewModel(_ultimaVendaProdutosViewModel));
            this.AdicionarProjetarAbas(new ClientesPagaramDividaAbaViewModel(_clientesPagaramDividaViewModel));
            this.AdicionarProjetarAbas(new TicketMedioAbaViewModel(_ticketMedioViewModel));
            this.AdicionarProjetarAbas(new CreditoAbaViewModel(_creditoViewModel));
            this.AdicionarProjetarAbas(new SelecaoClienteAbaViewModel(_viewModel));
        }

        /// <summary>
        /// Public, and also passed to ContatoPosVendaViewModel as its refresh callback. The id
        /// filters appointments by person; the initial load passes an empty string.
        /// </summary>
        public void ObterAgendamentos(DateTime dataIncial, DateTime dataFinal, string id)
        {
            // Canal returns a Task here, and .Result blocks the calling thread until the service
            // answers.
            var movimentacoes = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<AgendamentoDto>>>(
                x => x.PesquisarPorPessoa(dataIncial, dataFinal, id)).Result;

            foreach (var agendamentoDto in movimentacoes)
            {
                // Fills display text by matching the appointment's Label against Rotulo.Itens
                // codes and its Status against Situacao.Itens codes.
                agendamentoDto.DescricaoMotivo = Rotulo.Itens.FirstOrDefault(x => x.Codigo.Equals(agendamentoDto.Label)).Descricao;
                agendamentoDto.DescricaoStatus = Situacao.Itens.FirstOrDefault(x => x.Codigo.Equals(agendamentoDto.Status)).Descricao;
            }

            _contatosViewModel.SetarAgendamentos(movimentacoes);
        }

        private void ObterVendasProdutos(DateTime dataInicial, DateTime dataFinal)
        {
            // The constant arguments 1 and true are fixed here; only the date range varies between
            // calls.
            var dto = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.VendasPorProdutoDto>>>(x => x.VendasPorProduto(dataInicial, dataFinal, 1, true)).Result;
            _graficosTopDezViewModel.SetarMovimentacoesPorProduto(dto);
        }

        private void ObterVendasClientes(DateTime dataInicial, DateTime dataFinal)
        {
            var dto = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.MovimentacaoPorPessoaDto>>>(x => x.VendasPorCliente(dataInicial, dataFinal)).Result;
            _graficosTopDezViewModel.SetarMovimentacoesPorPessoa(dto);
        }

        private void ObterVendedoresMaisVendem(DateTime dataInicial, DateTime dataFinal)
        {
            // Always passes an empty string as the third argument; callers can change only the
            // dates.
            var dto = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.DadosRelatorioTotalMovimentacoesPorMesPorVendedorDto>>>(x => x.VendedoresMaisVendem(dataInicial, dataFinal, string.Empty)).Result;
            _graficosTopDezViewModel.SetarVendedoresMaisVendem(dto);
        }

        private void ObterClientesInadimplentes()
        {
            // Requests the defaulters list with 5 as the only argument.
            var movimentacoes = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ClienteInadimplenteDto>>>(
                x => x.ObterClientesInadimplentes(5)).Result;
            
            _graficosClientesViewModel.SetarClientesInadimplentes(movimentacoes);
        }

        private void ObterClientesFisicosJuridicos()
        {
            // Passes TipoPessoaCadastro.Nenhum and true; the chart view model receives the full
            // person list and splits it itself.
            var pessoasDtos = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<PessoaDto>>>(
                x => x.ObterPessoasPorTipoCadastro(TipoPessoaCadastro.Nenhum, true)).Result;
            _graficosClientesViewModel.SetarClientesFisicosJuridicos(pessoasDtos);
        }

        private void ObterClientesQueDeixaramDeComprar(int dias)
        {
            var pessoasDtos = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<PessoaRelatorioDto>>>(
                x => x.ClientesQueDeixaramDeComprar(dias)).Result;
            _clientesDeixaramComprarViewModel.SetarPessoas(pessoasDtos);
        }

        private void ObterItensCreditoDebitoCliente()
        {
            // This contract method returns the collection directly rather than a Task, so there is
            // no .Result here. The same holds for the two methods below.
            var itenscashBack = _service.Canal<IRelacionamentoClienteModuleService, IEnumerable<ItemCreditoDebitoCashbackDto>>(
                s => s.ObterItensCreditoDebitoCashback());

            _creditoViewModel.SetarCashback(itenscashBack);
        }

        private void ObterUltimaVendaProdutos(DateTime dataInicial, DateTime dataFinal)
        {
            var ultimavendaProdutos = _service.Canal<IRelacionamentoClienteModuleService, IEnumerable<UltimaVendaProdutoDto>>(
                x => x.UltimaVendaProdutos(dataInicial, dataFinal));

            _ultimaVendaProdutosViewModel.SetarProdutos(ultimavendaProdutos);
        }

        private void ObterClientesPagaramDivida(DateTime dataInicial, DateTime dataFinal)
        {
            // Despite the variable name, this holds people who paid off debts in the range, not
            // products.
            var ultimavendaProdutos = _service.Canal<IRelacionamentoClienteModuleService, IEnumerable<PessoaRelatorioDto>>(
                x => x.ClientesPagaramDivida(dataInicial, dataFinal));

            _clientesPagaramDividaViewModel.SetarPessoas(ultimavendaProdutos);
        }

        /// <summary>
        /// Fetches peak-sales data once and lets the flags choose which of the three peak charts
        /// are refreshed from that one result.
        /// </summary>
        private void ObterVendasPeriodo(DateTime dataInicial, DateTime dataFinal, bool setarPicoHorarios, bool setarPicoDiasSemana, bool setarPicoMeses)
        {
            // The range is widened to whole days: the start is truncated to midnight and the end
            // passes through ToFinalDia.
            var dto = _service.Canal<IRelacionamentoClienteModuleService, Task<IEnumerable<VendaPeriodoDto>>>(x => 
                x.ObterMovimentacoesPico(dataInicial.Date, dataFinal.ToFinalDia())).Result;

            if (setarPicoHorarios)
                _graficosHorarioPicoViewModel.SetarPicoHorarios(dto);

            if (setarPicoDiasSemana)
                _graficosHorarioPicoViewModel.SetarPicoDiasSemana(dto);
            
            if(setarPicoMeses)
                _graficosHorarioPicoViewModel.SetarPicoMeses(dto.Where(x => x.DataHoraEmissao.Year.Equals(dataFinal.Year)));
        }

        /// <summary>
        /// Hotel-only counterpart of ObterVendasPeriodo. It must not run when IsHotel is false,
        /// because _graficosHospedagensViewModel is then null.
        /// </summary>
        private void ObterHospedagens(DateTime dataInicial, DateTime dataFinal, 
                                        bool setarPicoDiasSemana, bool setarPicoMeses, bool setarMediaDiarias)
        {
            var dto = _service.Canal<IHospedagemModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.HospedagemRelatorioDto>>>(x =>
                x.ObterHospedagensCrm(dataInicial.Date, dataFinal.ToFinalDia())).Result;

            if(setarPicoDiasSemana)
                _graficosHospedagensViewModel.SetarPicoDiasSemana(dto, dataInicial, dataFinal);

            if(setarPicoMeses)
                _graficosHospedagensViewModel.SetarPicoMeses(dto.Where(x => x.DataInicial.Year.Equals(dataFinal.Year)));

            if (setarMediaDiarias)
                _graficosHospedagensViewModel.SetarMediaDiarias(dto.Where(x => x.DataInicial.Year.Equals(dataFinal.Year)));
        }

        private void ObterTicketMedio(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto origem)
        {
            // Uses the movement-report service rather than the relationship service. Every
            // positional argument is fixed except the origin and the date range, and the first
            // code object always carries Codigo 2.
            var dto = _service.Canal<IMovimentacaoRelatorioModuleService, Task<IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.TicketMedioRelatorioDto>>>(x =>
                x.ObterDadosTicketMedioPorTipoMovimentacao(string.Empty, 
                                                            new CodigoDescricaoDto { Codigo = 2 }, 
                                                            origem, 
                                                            dataInicial.Date, dataFinal.ToFinalDia(),
                                                            true, string.Empty, 1, 0, false, null, true ,null)).Result;

            _ticketMedioViewModel.SetarTicketMedio(dto);
        }
    }
}
