/*
 * Drives a WPF list screen of bank account movements. It loads per-account balances and movements
 * for a date range from the remote module services, adds a combined 'Todas as contas' entry that
 * totals them, and computes a running balance for each movement. Users can filter, add, edit,
 * reverse, reconcile or unreconcile entries; reversing, reconciling and unreconciling end by
 * calling Pesquisar, which rebuilds ContasMovimentacao and restores the previous account and
 * movement selection. OFX bank statements can also be imported: each transaction is matched to an
 * account and to an existing or new movement, then handed to another view for review.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.PropriedadesRurais;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.ArquivoOfx;
using MelriRa.Infrastructure.Crosscutting.ArquivoOfx.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.MovimentosConta.Views;
using Prism.Regions;

namespace Otus.Modulo.MovimentosConta.ViewModels
{
    public class MovimentoContaListaViewModel : NavigationBase
    {
        /// <summary>
        /// Gateway to the remote module services; Canal runs the lambda against the named contract
        /// and returns what the lambda returns, often a Task that callers wait on with .Result.
        /// </summary>
        readonly IWService _service;
        /// <summary>
        /// Runs the OFX processing step and then a completion callback; only ImportarArquivoOfx
        /// uses it.
        /// </summary>
        readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Session supplying the permission checks and the selected profile used by the Pode*
        /// predicates and PermiteConsolidado.
        /// </summary>
        private readonly ISessao _sessao;

        public MovimentoContaListaViewModel(ISessao sessao, IWService service, IExecutarProcessoService executarProcessoService) : base(string.Empty)
        {
            _sessao = sessao;
            _service = service;
            _executarProcessoService = executarProcessoService;
            // Sets today's range and the reconciliation filter options before any search, so
            // Pesquisar always finds dates and a selected filter.
            IniciarDataInicialEDataFinal();
            // The list must exist before the first search, because Pesquisar reads its selected
            // item and then clears and refills this same instance rather than replacing it.
            ContasMovimentacao = new Lista<ContaMovimentacaoDto>();
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar, true);
            EditarCommand = new DelegateCommand(Editar, PodeEditar, true);
            EstornarCommand = new DelegateCommand(Estornar, PodeEstornar);
            PesquisarCommand = new AsyncCommand(Pesquisar);
            ImportarArquivoOfxCommand = new DelegateCommand(ImportarArquivoOfx, PodeImportarArquivoOfx);
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            PesquisarNaListaDeResultadosCommand = new DelegateCommand(PesquisarNaListaDeResultados);
            // Clearing runs the same search as PesquisarCommand; Pesquisar empties
            // InformacaoPesquisa and reloads the full result, which undoes any in-list filter.
            LimparCommand = new AsyncCommand(Pesquisar);
            ConciliarCommand = new DelegateCommand(Conciliar, PodeConciliar);
            DesconciliarCommand = new DelegateCommand(Desconciliar, PodeDesconciliar);
            // A search also runs whenever navigation parameters arrive for this view.
            ParametroInformado += OnParametroInformado;
        }

        /// <summary>
        /// Asks for a note, asks the server to mark the selected movement as not reconciled, then
        /// reloads. Cancelling the prompt returns before any server call. Errors are shown as a
        /// message, and the finally block hides the progress loader on every exit path, including
        /// the early return.
        /// </summary>
        private void Desconciliar()
        {
            try
            {
                var observacao = string.Empty;

                if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação",
                        "Informe uma observação para desconciliar", new Pergunta()) != MessageBoxResult.OK)
                {
                    return;
                }

                // With ?. a null note stays null; otherwise the note is lowercased before
                // PrimeiraLetraMaiuscula is applied.
                observacao = observacao?.ToLower().PrimeiraLetraMaiuscula();

                _service.Canal<IMovimentoContaModuleService>(x => x.Desconciliar(MovimentoSelecionado.Id, observacao));

                // The reload finds this movement again by Id, so the row stays selected and shows
                // its new state.
                Pesquisar();

            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma($"{e.Message}.");
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Unreconcile is offered only for a selected movement that is already reconciled;
        /// DesconciliarVisivel exposes the same test.
        /// </summary>
        private bool PodeDesconciliar() => MovimentoSelecionado.IsNotNull() && MovimentoSelecionado.Conciliado;

        /// <summary>
        /// Same flow as Desconciliar but marks the movement as reconciled: the note prompt can be
        /// cancelled, errors become a message and the loader is hidden in finally.
        /// </summary>
        private void Conciliar()
        {
            try
            {
                var observacao = string.Empty;

                if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação",
                        "Informe uma observação para conciliar", new Pergunta()) != MessageBoxResult.OK)
                {
                    return;
                }

                observacao = observacao?.ToLower().PrimeiraLetraMaiuscula();

                _service.Canal<IMovimentoContaModuleService>(x => x.Conciliar(MovimentoSelecionado.Id, observacao));

                Pesquisar();

            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma($"{e.Message}.");
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }

        }

        /// <summary>
        /// Mirror of PodeDesconciliar: a selected movement that is not yet reconciled.
        /// </summary>
        private bool PodeConciliar() => MovimentoSelecionado.IsNotNull() && !MovimentoSelecionado.Conciliado;

        /// <summary>
        /// Narrows the selected account's movements in place to those whose document, person name
        /// or description contains InformacaoPesquisa ignoring case, or whose value formatted with
        /// two decimals in the current culture equals it exactly; for example 1234.5 formats as
        /// 1,234.50 under en-US. Because Movimentos is overwritten, a second search narrows the
        /// already filtered list; only Pesquisar brings the full list back.
        /// </summary>
        private void PesquisarNaListaDeResultados()
        {
            ContasMovimentacao.ItemSelecionado.Movimentos = ContasMovimentacao.ItemSelecionado.Movimentos
                .Where(x => x.Documento.ToLower().Contains(InformacaoPesquisa.ToLower())
                            || x.Pessoa.Nome.ToLower().Contains(InformacaoPesquisa.ToLower())
                            || x.Descricao.ToLower().Contains(InformacaoPesquisa.ToLower())
                            || x.Valor.ToString("n2") == InformacaoPesquisa);

            // Raised on the list property because the selected item's Movimentos was reassigned
            // rather than the list itself.
            RaisePropertyChanged(() => ContasMovimentacao);
        }
        private bool PodeVisualizar()
        {
            // The report needs both the session permission and one of the two administrator
            // functions.
            return _sessao.VerificarPermissao<MovimentoConta, VisualizarRelatorio>()
                   && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }
        private void Visualizar()
        {
            // The window is maximized for the report; the VoltarAction passed along restores it
            // when the report view goes back.
            Resolucao.To<ResolucaoBase>().Maximizar();
            var parametros = new NavigationParameters { { "ItemModuloCreator", 36 }, { "VoltarAction", new Action(() => { Resolucao.To<ResolucaoBase>().Restaurar(); }) } };
            Navegar("RelatorioFichaView", x => { }, parametros);
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        /// <summary>
        /// Builds but does not show an open-file dialog filtered to .ofx files with an all-files
        /// fallback; the caller shows it and reads FileName.
        /// </summary>
        private static OpenFileDialog SelecionarArquivoOfx(string caminhoArquivoRetorno)
        {
            var openFileDialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um arquivo OFX",
                Filter = "Arquivos de Retorno (*.ofx;*.OFX)|*.ofx;*.OFX|Todos Arquivos (*.*)|*.*",
                InitialDirectory = caminhoArquivoRetorno
            };
            return openFileDialog;
        }
        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            Pesquisar();
        }

        public MovimentoDto MovimentoSelecionado
        {
            get { return GetProperty(() => MovimentoSelecionado); }
            set
            {
                // Changing the selection re-raises the three visibility properties, because they
                // are computed from the selected movement on each read and have no storage of
                // their own.
                SetProperty(() => MovimentoSelecionado, value,
                    () =>
                    {
                        RaisePropertyChanged(() => EstornarVisivel);
                        RaisePropertyChanged(() => ConciliarVisivel);
                        RaisePropertyChanged(() => DesconciliarVisivel);
                    });
            }
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        /// <summary>
        /// Description and enum value pairs filled from TipoFiltroConciliacao; the selected pair
        /// decides which movements Pesquisar keeps.
        /// </summary>
        public Lista<KeyValuePair<string, TipoFiltroConciliacao>> TiposFiltroConciliacao
        {
            get { return GetProperty(() => TiposFiltroConciliacao); }
            set { SetProperty(() => TiposFiltroConciliacao, value); }
        }

        /// <summary>
        /// When true, Pesquisar calls ObterSaldoConsolidado instead of ObterSaldo with the same
        /// date range.
        /// </summary>
        public bool Consolidado
        {
            get { return GetProperty(() => Consolidado); }
            set { SetProperty(() => Consolidado, value); }
        }

        /// <summary>
        /// Shown only when the selected profile's company IsMatriz and Perfis.Numero is above 1; it
        /// is evaluated on each read and raises no change notice of its own.
        /// </summary>
        public Visibility PermiteConsolidado => _sessao.Perfis.ItemSelecionado.Empresa.IsMatriz && _sessao.Perfis.Numero > 1 ? Visibility.Visible : Visibility.Collapsed;

        public Lista<ContaMovimentacaoDto> ContasMovimentacao
        {
            get { return GetProperty(() => ContasMovimentacao); }
            set { SetProperty(() => ContasMovimentacao, value); }
        }

        public decimal SaldoPeriodo
        {
            get { return GetProperty(() => SaldoPeriodo); }
            set { SetProperty(() => SaldoPeriodo, value); }
        }

        /// <summary>
        /// Set by the list's item-changed handler: hidden while the combined entry is selected.
        /// </summary>
        public Visibility SaldoVisivel
        {
            get { return GetProperty(() => SaldoVisivel); }
            set { SetProperty(() => SaldoVisivel, value); }
        }
        protected virtual bool PodeAdicionar() { return _sessao.VerificarPermissao<MovimentoConta, Adicionar>(); }
        /// <summary>
        /// Gets a blank movement DTO from the server, pre-fills plan of accounts, cost center and,
        /// for a rural producer company, the rural property wherever exactly one active option
        /// exists, then opens the add form with a new MovimentoContaViewModel and the selected
        /// account Id. Each service call is waited on synchronously; any failure shows its message
        /// and skips navigation.
        /// </summary>
        protected void Adicionar()
        {
            try
            {
                var contaSelecionada = string.Empty;
                // With no selected account the lookup throws and the Id stays an empty string, so
                // the add form still opens.
                try { contaSelecionada = ContasMovimentacao.ItemSelecionado.Id; } catch (Exception) { }

                var dto = _service.Canal<IMovimentoContaModuleService, Task<MovimentoContaDto>>(x => x.ObterDto()).Result;

                var planosContas = _service.Canal<IPlanoContaModuleService, Task<IEnumerable<PlanoContaDto>>>(x => x.PesquisarAtivosAsync(string.Empty)).Result;
                // With zero or several options the field is left empty for the user to choose.
                if (planosContas.Count() == 1)
                {
                    dto.PlanoConta = planosContas.FirstOrDefault();
                }

                var centrosCustos = _service.Canal<ICentroCustoModuleService, Task<IEnumerable<CentroCustoDto>>>(x => x.PesquisarAtivosAsync(string.Empty)).Result;
                if (centrosCustos.Count() == 1)
                {
                    dto.CentroCusto = centrosCustos.FirstOrDefault();
                }

                if (DadosSistema.EmpresaLogada.IsProdutorRural)
                {
                    // Asks for page 1 with up to short.MaxValue (32767) rows so the count covers
                    // the active properties in one call.
                    var resultado = _service.Canal<IPropriedadeRuralModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(string.Empty, 1, short.MaxValue)).Result;
                    if (resultado.Lista.Count() == 1)
                    {
                        // The page list is untyped, so the item is cast; an item of another type
                        // gives null.
                        dto.PropriedadeRural = resultado.Lista.FirstOrDefault() as PropriedadeRuralDto;
                    }
                }

                // The form's view model is created by reflection from the DTO and passed under its
                // type name as the key.
                var parametros = new NavigationParameters
                                    {
                                        {typeof (MovimentoContaViewModel).Name,Activator.CreateInstance(typeof(MovimentoContaViewModel),dto) as IViewModelPrincipal},
                                        {"ContaSelecionada", contaSelecionada}
                                        
                                    };
                Navegar("MovimentoContaFichaAdicionarView", navigationResult => { }, parametros);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        private void IniciarDataInicialEDataFinal()
        {
            var dataAtual = DateTime.Now;
            var horaInicial = new TimeSpan(0, 0, 0);
            var horaFinal = new TimeSpan(23, 59, 00);

            DataInicial = dataAtual.Date + horaInicial;
            DataFinal = dataAtual.Date + horaFinal;

            TiposFiltroConciliacao = new Lista<KeyValuePair<string, TipoFiltroConciliacao>>();
            TiposFiltroConciliacao.Adicionar(HelperEnum.ObterParDeValores<TipoFiltroConciliacao>());
            TiposFiltroConciliacao.Posicionar(x => x.Value == TipoFiltroConciliacao.Todos);
        }

        /// <summary>
        /// Loads balances and movements for the date range, consolidated or per account, and
        /// rebuilds ContasMovimentacao. The service task starts before the loader appears; its
        /// continuation hides the loader and may run off the UI thread, so all list work is
        /// marshalled through ThreadPrincipal.Executar. On failure the exception is shown and the
        /// previous list is left as it was.
        /// </summary>
        private async Task Pesquisar()
        {
            // Cleared because the reload replaces any list narrowed by
            // PesquisarNaListaDeResultados.
            InformacaoPesquisa = string.Empty;
            var tarefa = Consolidado ? _service.Canal<IMovimentoContaModuleService, Task<IEnumerable<ContaMovimentacaoDto>>>(x => x.ObterSaldoConsolidado(DataInicial, DataFinal)) : _service.Canal<IMovimentoContaModuleService, Task<IEnumerable<ContaMovimentacaoDto>>>(x => x.ObterSaldo(DataInicial, DataFinal));

            LoaderProcessoService.MostrarLoader("Pesquisando...");

            await tarefa.ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();

                ThreadPrincipal.Executar(() =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    var result = task.Result;

                    // Selections are captured before the list is cleared so they can be restored
                    // after it is refilled.
                    var contaPosicionada = ContasMovimentacao.ItemSelecionado;
                    var movimentoSelecionado = MovimentoSelecionado;
                    // The filter choice only trims each account's Movimentos; the credit, debit
                    // and balance totals from the server are not recomputed from the trimmed list.
                    var opcaoTipoFiltroConciliacao = TiposFiltroConciliacao.ItemSelecionado;

                    //Aplicando Filtro Itens Conciliados
                    if (opcaoTipoFiltroConciliacao.Value == TipoFiltroConciliacao.Conciliados)
                        foreach (var conta in result) { conta.Movimentos = conta.Movimentos.Where(a => a.Conciliado); }

                    //Aplicando Filtro Itens Não Conciliados
                    if (opcaoTipoFiltroConciliacao.Value == TipoFiltroConciliacao.NaoConciliados)
                        foreach (var conta in result) { conta.Movimentos = conta.Movimentos.Where(a => !a.Conciliado); }


                    //TODAS AS CONTAS
                    RetornarResultadosAgrupadosTodasContas(result, out var contaMovimentacaoDtos, out var todos);

                    // The same instance is cleared and refilled, with the combined entry first and
                    // then each account in server order.
                    ContasMovimentacao.Limpar();
                    ContasMovimentacao.Adicionar(todos);
                    ContasMovimentacao.Adicionar(contaMovimentacaoDtos);
                    // Attached after refilling, so the Posicionar calls below can update
                    // SaldoVisivel.
                    ContasMovimentacao.AlterouItemSelecionadoEvent += ContasMovimentacaoOnAlterouItemSelecionadoEvent;

                    // With no previous account the first entry, the combined 'Todas as contas'
                    // one, is selected; otherwise the previous account is found again by its
                    // Descricao.
                    if (contaPosicionada.IsNull())
                    {
                        ContasMovimentacao.PosicionarNoPrimeiro();
                    }
                    else
                    {
                        ContasMovimentacao.Posicionar(a => a.Descricao == contaPosicionada.Descricao);
                    }

                    // The previous movement is looked up by Id in the newly selected account, and
                    // becomes null if it is no longer there; with no previous movement the last
                    // one in list order is selected.
                    MovimentoSelecionado = movimentoSelecionado.IsNotNull()
                        ? ContasMovimentacao?.ItemSelecionado?.Movimentos?.FirstOrDefault(x => x.Id.Equals(movimentoSelecionado.Id))
                        : ContasMovimentacao?.ItemSelecionado?.Movimentos?.LastOrDefault();

                    // TemItens is computed, so its change is raised explicitly once the list is
                    // rebuilt.
                    RaisePropertyChanged(() => TemItens);

                }); //end-thread-principal
            });
        }


        /// <summary>
        /// Shows the balance only when management data may be viewed and the selected entry is a
        /// real account. Since == binds tighter than &amp;&amp;, a null description gives null ==
        /// false, which is false, so the balance is hidden; the 'Todas as contas' text must stay
        /// equal to the Descricao set in RetornarResultadosAgrupadosTodasContas.
        /// </summary>
        private void ContasMovimentacaoOnAlterouItemSelecionadoEvent(object sender, ContaMovimentacaoDto movimentacaoDto)
        {

            SaldoVisivel = DadosSistema.PodeVisualizarInformacoesGerenciaisMovimentoConta &&
                           ContasMovimentacao?.ItemSelecionado?.Descricao?.Equals("Todas as contas") == false ? Visibility.Visible : Visibility.Hidden;
        }


        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        /// <summary>
        /// Materializes the server result once and builds the combined entry from sums of the four
        /// totals and every account's movements merged and ordered by Data. Each account then gets
        /// running balances and the management visibility flag. For two accounts with SaldoPeriodo
        /// 100 and -40, the combined SaldoPeriodo is 60. The combined entry's movements get no
        /// running balance of their own here.
        /// </summary>
        private static void RetornarResultadosAgrupadosTodasContas(IEnumerable<ContaMovimentacaoDto> dtos, out ContaMovimentacaoDto[] contaMovimentacaoDtos, out ContaMovimentacaoDto todos)
        {
            // Reuses the array when the result already is one, so the sums below don't enumerate
            // the source again.
            contaMovimentacaoDtos = dtos as ContaMovimentacaoDto[] ?? dtos.ToArray();

            todos = new ContaMovimentacaoDto
            {
                Descricao = "Todas as contas",
                CreditoPeriodo = contaMovimentacaoDtos.Sum(x => x.CreditoPeriodo),
                DebitoPeriodo = contaMovimentacaoDtos.Sum(x => x.DebitoPeriodo),
                Saldo = contaMovimentacaoDtos.Sum(x => x.Saldo),
                SaldoPeriodo = contaMovimentacaoDtos.Sum(x => x.SaldoPeriodo),
                Movimentos = contaMovimentacaoDtos.SelectMany(x => x.Movimentos).ToListEmptyWhenNull().OrderBy(a => a.Data),
                SaldoVisivel = DadosSistema.PodeVisualizarInformacoesGerenciaisMovimentoConta
            };

            foreach (var movimentacaoDto in contaMovimentacaoDtos)
            {
                // The starting balance is the one before the period, SaldoDataFinal minus
                // SaldoPeriodo; for example 1000 - 300 = 700.
                movimentacaoDto.Movimentos = CalcularSaldoPorLancamento(movimentacaoDto.Movimentos, movimentacaoDto.SaldoDataFinal - movimentacaoDto.SaldoPeriodo);
                movimentacaoDto.SaldoVisivel = DadosSistema.PodeVisualizarInformacoesGerenciaisMovimentoConta;
            }

        }

        /// <summary>
        /// Walks the movements in order, adding credits and subtracting every other value from a
        /// running total, and stores that total on each movement. Starting at 700, a credit of 200
        /// gives 900 and a following debit of 50 gives 850. Returns the sequence it was given after
        /// setting Saldo on each item it enumerated.
        /// </summary>
        private static IEnumerable<MovimentoDto> CalcularSaldoPorLancamento(IEnumerable<MovimentoDto> movimentos, decimal saldoInicial)
        {
            var saldoTemp = saldoInicial;
            foreach (var movimentoDto in movimentos)
            {
                var valor = movimentoDto.Credito ? movimentoDto.Valor : movimentoDto.Valor * -1;
                saldoTemp += valor;
                movimentoDto.Saldo = saldoTemp;
            }

            return movimentos;
        }

        /// <summary>
        /// True only when an entry is selected and its movement list has at least one item.
        /// </summary>
        public bool TemItens => ContasMovimentacao.IsNotNull() && ContasMovimentacao.PossuiItemSelecionado && ContasMovimentacao.ItemSelecionado.Movimentos.Any();

        /// <summary>
        /// Reloads the full DTO by the selected movement's Id, waiting synchronously, and opens the
        /// update form with a new MovimentoContaViewModel built from it.
        /// </summary>
        private void Editar()
        {
            var dto = _service.Canal<IMovimentoContaModuleService, Task<MovimentoContaDto>>(x => x.AtualizarDtoAsync(new MovimentoContaDto { Id = MovimentoSelecionado.Id })).Result;

            var parametros = new NavigationParameters
                                {
                                    {typeof (MovimentoContaViewModel).Name,Activator.CreateInstance(typeof(MovimentoContaViewModel),dto) as IViewModelPrincipal}
                                };
            Navegar("MovimentoContaFichaAtualizarView", navigationResult => { }, parametros);
        }

        private bool PodeEditar()
        {
            // Needs the update permission, a loaded list and a selected movement.
            return _sessao.VerificarPermissao<MovimentoConta, Atualizar>() && ContasMovimentacao != null && MovimentoSelecionado != null;
        }

        /// <summary>
        /// Asks the server to reverse the selected movement and reloads; no confirmation is asked
        /// here, so the predicate is the only guard.
        /// </summary>
        private void Estornar()
        {
            _service.Canal<IMovimentoContaModuleService>(x => x.EstornarLancamento(MovimentoSelecionado.Id));

            Pesquisar();
        }

        private bool PodeEstornar()
        {
            // Reversal needs the permission, a selection, a manually entered movement and a
            // Historico that does not already contain 'estornado' in any case, so 'Lançamento
            // ESTORNADO' blocks it.
            return _sessao.VerificarPermissao<MovimentoConta, PermitirEstornar>()
                   && ContasMovimentacao != null && MovimentoSelecionado != null
                   && MovimentoSelecionado.IsLancamentoManual
                   && !MovimentoSelecionado.Historico.ToLower().Contains("estornado");
        }

        /// <summary>
        /// These flags reuse the command predicates and are refreshed from the MovimentoSelecionado
        /// setter.
        /// </summary>
        public bool EstornarVisivel => PodeEstornar();

        public bool ConciliarVisivel => PodeConciliar();

        public bool DesconciliarVisivel => PodeDesconciliar();

        /// <summary>
        /// Turns each OFX transaction into a movement DTO for review: finds the bank account, loads
        /// default plan of accounts and cost center for inflows and outflows from the finance
        /// configuration, then either reuses a movement already stored with the same document,
        /// account, value and date or builds a new one. Any exception is shown in a dialog and the
        /// list collected so far, possibly empty, is returned.
        /// </summary>
        private IEnumerable<MelriRa.Application.Main.Dto.Financeiros.MovimentosConta.MovimentoContaDto> ProcessarArquivoExtrato(Extract extrato)
        {
            var notas = new List<MovimentoContaDto>();
            try
            {

                var contas = ObterContas();
                var contaExtrato = extrato.BankAccount.AccountCode.RemoverPontoBarraHifen();

                //buscar a conta de várias formas
                var conta = contas.FirstOrDefault(dto => (dto.Agencia.NumeroConta + dto.Agencia.DigitoConta).Equals(contaExtrato));
                // Account forms are tried in order: account plus check digit, branch plus account,
                // branch, branch digit, account and account digit, then any account number
                // contained in the code with a matching bank code. For account 56789 with digit 0,
                // a code of 567890 matches the first form.
                if (conta.IsNull())
                    conta = contas.FirstOrDefault(dto => (dto.Agencia.NumeroAgencia + dto.Agencia.NumeroConta).Equals(contaExtrato));
                if (conta.IsNull())
                    conta = contas.FirstOrDefault(dto => (dto.Agencia.NumeroAgencia + dto.Agencia.DigitoAgencia + dto.Agencia.NumeroConta + dto.Agencia.DigitoConta).Equals(contaExtrato));
                // The loosest form: a contained account number is enough as long as the
                // statement's bank code converted with ToInt equals the account's bank code.
                if (conta.IsNull())
                    conta = contas.FirstOrDefault(dto => !string.IsNullOrEmpty(dto.Agencia.NumeroConta) && contaExtrato.Contains(dto.Agencia.NumeroConta) && extrato.BankAccount.Bank.Code.ToInt().Equals(dto.Agencia.Banco.Codigo));


                // No match aborts the whole import; the message shows the normalized code and the
                // bank name from the header.
                if (conta.IsNull())
                    throw new Exception($"Conta bancária não localizada.\nConta número: {contaExtrato}\n{extrato.Header.BankName}");

                //Configurações do Módulo Financeiro
                var configuracao = ObterConfiguracao();

                //Padrões para Entrada
                var planoContaEntrada = ObterPlanoConta(configuracao.Financeiro.PlanoContaEntradaPadrao.Referencia);
                var centroCustoEntrada = ObterCentroCusto(configuracao.Financeiro.CentroCustoEntradaPadrao.Referencia);

                //Padrões para Saída
                var planoContaSaida = ObterPlanoConta(configuracao.Financeiro.PlanoContaSaidaPadrao.Referencia);
                var centroCustoSaida = ObterCentroCusto(configuracao.Financeiro.CentroCustoSaidaPadrao.Referencia);



                foreach (var extratoTransaction in extrato.Transactions)
                {

                    ObterPlanoContaCentroCustoTransacao(planoContaEntrada, centroCustoEntrada, planoContaSaida, centroCustoSaida, extratoTransaction,
                        out var planoConta, out var centroCusto);

                    // The stored value is positive while the sign picks the defaults, so -150.25
                    // becomes 150.25 with the outflow plan and cost center.
                    var valor = extratoTransaction.TransactionValue < 0 ? ((decimal)extratoTransaction.TransactionValue * -1) : (decimal)extratoTransaction.TransactionValue;

                    // The transaction Id serves as the document when looking for a movement
                    // already recorded for this account, value and date.
                    var lancamentoManual = ObterPorDocumentoContaReferenciaValorData(extratoTransaction.Id, conta.Id, valor, extratoTransaction.Date);

                    // The service signals no match with a MovimentoContaDtoNull instance rather
                    // than null.
                    if (lancamentoManual.Is<MovimentoContaDtoNull>()) lancamentoManual = CriarNovoLancamento(planoConta, centroCusto, conta, extratoTransaction, valor);

                    // The competence date is taken from the statement for both reused and new
                    // movements.
                    lancamentoManual.DataHoraCompetencia = extratoTransaction.Date;
                    notas.Add(lancamentoManual);
                }

            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }

            return notas;
        }

        private static void ObterPlanoContaCentroCustoTransacao(PlanoContaDto planoContaEntrada, CentroCustoDto centroCustoEntrada, PlanoContaDto planoContaSaida, CentroCustoDto centroCustoSaida, Transaction extratoTransaction, out PlanoContaDto planoConta, out CentroCustoDto centroCusto)
        {
            // Defaults to the inflow pair; a negative value switches to the outflow pair, and zero
            // counts as inflow.
            planoConta = planoContaEntrada;
            centroCusto = centroCustoEntrada;

            if (extratoTransaction.TransactionValue < 0)
            {
                planoConta = planoContaSaida;
                centroCusto = centroCustoSaida;
            }
        }

        private static MovimentoContaDto CriarNovoLancamento(PlanoContaDto planoConta, CentroCustoDto centroCusto, ContaDto conta, Transaction extratoTransaction, decimal valor)
        {
            // Builds an unsaved movement: the transaction Id becomes Documento, negative values
            // select option 2 and others option 1, and a null description becomes 'Não informado'.
            return new MovimentoContaDto
            {
                Conta = conta,
                Descricao = extratoTransaction.Description?.ToStringEmptyWhenNull() ?? "Não informado",
                Documento = extratoTransaction.Id,
                CreditoDebitoItemSelecionado = extratoTransaction.TransactionValue < 0 ? 2 : 1,
                Valor = valor,
                PlanoConta = planoConta,
                CentroCusto = centroCusto,
                Origem = new OrigemDto(),
            };
        }


        private bool PodeImportarArquivoOfx()
        {
            // Import uses the same administrator-function check as the report.
            return DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }

        /// <summary>
        /// Lets the user pick an OFX file, parses it, then runs ProcessarArquivoExtrato through the
        /// process service. The callback opens the review list with the movements and a fresh Guid
        /// ID only when at least one movement came back. Cancelling the dialog or a null parse
        /// result stops without a message.
        /// </summary>
        private void ImportarArquivoOfx()
        {
            try
            {
                var openFile = SelecionarArquivoOfx("");
                if (openFile.ShowDialog() != DialogResult.OK) return;
                var extrato = ArquivoOfxService.GenerateExtract(openFile.FileName);
                if (extrato.IsNull()) return;
                // Shared by both lambdas: the process lambda assigns it and the callback reads it
                // afterwards.
                IEnumerable<MovimentoContaDto> movimentos = null;
                _executarProcessoService.AdicionarProcesso(() => movimentos = ProcessarArquivoExtrato(extrato),
                    obj =>
                    {
                        // An exception handed to the callback is rethrown from there.
                        if (obj is Exception e) { throw e; }
                        if (!movimentos.Any()) return;
                        var parametros = new NavigationParameters
                        {
                            {"ID", Guid.NewGuid().ToString()},
                            {"Lancamentos",movimentos}
                        };
                        Navegar(typeof(LancamentosArquivoOfxListaView).Name, result => { }, parametros);
                    });
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
        }


        private IEnumerable<ContaDto> ObterContas()
        {
            // Loads active accounts in one page of up to 32767 rows and casts the untyped list to
            // ContaDto.
            return _service.Canal<IContaModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(string.Empty, 1, short.MaxValue))
                .Result.Lista.Cast<ContaDto>();
        }

        private ConfiguracaoDto ObterConfiguracao()
        {
            return _service.Canal<IConfiguracaoModuleService, ConfiguracaoDto>(service => service.Obter());
        }

        private PlanoContaDto ObterPlanoConta(string planoContaReferencia)
        {
            // Looks up by the unique code taken from the configuration reference, waiting
            // synchronously.
            return _service.Canal<IPlanoContaModuleService, Task<PlanoContaDto>>(service =>
                service.ObterPorCodigoUnicoAsync(planoContaReferencia)).Result;
        }

        private CentroCustoDto ObterCentroCusto(string planoContaReferencia)
        {
            return _service.Canal<ICentroCustoModuleService, Task<CentroCustoDto>>(service =>
                service.ObterPorCodigoUnicoAsync(planoContaReferencia)).Result;
        }


        private MovimentoContaDto ObterPorDocumentoContaReferenciaValorData(string documento, string contaReferencia, decimal valor, DateTime data)
        {
            // The account Id is passed as contaReferencia; ProcessarArquivoExtrato treats a
            // MovimentoContaDtoNull result as no match.
            return _service.Canal<IMovimentoContaModuleService, Task<MovimentoContaDto>>(service =>
                service.ObterPorDocumentoContaReferenciaData(documento, contaReferencia, valor, data)).Result;
        }

        public ICommand ImportarArquivoOfxCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
        public ICommand AdicionarCommand { get; set; }
        public ICommand EditarCommand { get; set; }
        public ICommand EstornarCommand { get; set; }
        public ICommand PesquisarNaListaDeResultadosCommand { get; set; }
        public ICommand LimparCommand { get; set; }

        public ICommand ConciliarCommand { get; set; }
        public ICommand DesconciliarCommand { get; set; }

        public override void Dispose()
        {
            // Handlers are detached before the list and the base are disposed, so the list no
            // longer calls back into this view model.
            ContasMovimentacao.AlterouItemSelecionadoEvent -= ContasMovimentacaoOnAlterouItemSelecionadoEvent;
            ParametroInformado -= OnParametroInformado;
            ContasMovimentacao.Dispose();
            base.Dispose();
        }
    }
}
