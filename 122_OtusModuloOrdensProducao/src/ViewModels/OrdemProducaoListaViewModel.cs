/*
 * Drives a list screen for production orders, from which the user changes an order's status,
 * prints order sheets and shortage lists, controls stages, disassembles orders and prints labels.
 * Most actions first load a fresh DTO from a remote service through ObterDto, ObterDtos or
 * ObterOrdemDesmontagemDto. Each of these shows a loader, hides it when the call ends, shows any
 * fault, and otherwise hands the result to a callback on the main thread. The Pode* methods enable
 * each command from the selected item, its status code, its technical sheet's stage count and user
 * permissions. Status changes go from AdicionarSituacao through dialogs to a stock view, a
 * raw-material check or AdicionarSituacaoHistorico, and the returned order is put back into the
 * list by Posicionar.
 */
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ContasGerenciais;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.MovimentacoesModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Module.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Module.Industria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.TreeViews;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.OrdensProducao.Reports;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    /// <summary>
    /// Itens, Pesquisa and the other members this class uses but doesn't declare are inherited from
    /// the generic list base, which takes the DTO type, the item view model type and the module
    /// type.
    /// </summary>
    public class OrdemProducaoListaViewModel : ListaSelecaoMultiplaManutencaoBase<OrdemProducaoDto, OrdemProducaoViewModel, MelriRa.Infrastructure.Crosscutting.Module.OrdemProducao>
    {
        private readonly INotificacao _notificacao;
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// Set in OnParametroInformado and true when the navigation parameter is absent. It is
        /// combined into PodeSelecionar, which in turn disables the label and order-chain commands
        /// while selection is allowed.
        /// </summary>
        private bool _podeSelecionar;
        /// <summary>
        /// Null when the navigating screen passed no callback, in which case
        /// ProcessarParametroRetornadoCustom skips it.
        /// </summary>
        private ISelecaoNavigateParameterCallBack _selecaoNavigateParameterCallBackWithService;

        /// <summary>
        /// Computed on each read from PodeImprimirEtiqueta, so it shows the option only when a
        /// valid item is selected and selection mode is off.
        /// </summary>
        public Visibility ExibirOpcaoMaisNasAcoesItemLista => PodeImprimirEtiqueta() ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Reloads the selected order, then navigates to the stage control view with a new
        /// ControleEtapaViewModel keyed by its type name. The navigation result is ignored.
        /// </summary>
        private async Task ControlarEtapas() => 
            await ObterDto(ordemProducaoDto => Navegar("ControleEtapaFichaView", result => { }, new NavigationParameters{{typeof(ControleEtapaViewModel).Name, new ControleEtapaViewModel(ordemProducaoDto, _impressaoRelatorioService, _service)}}));

        /// <summary>
        /// Needs a valid selection, a status code other than 2, 12 or 22, and more than one
        /// production stage in the technical sheet. A single-stage sheet returns false whatever the
        /// status.
        /// </summary>
        private bool PodeControlarEtapas()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Situacao.Codigo != 2 &&
                   Itens.Selecionado.Dto.Situacao.Codigo != 12 &&
                   Itens.Selecionado.Dto.Situacao.Codigo != 22 &&
                   Itens.Selecionado.FichaTecnicaDto.EtapasProducao.Count() > 1;
        }

        /// <summary>
        /// Orders generated from another order check only their own shortages. A root order asks
        /// whether to combine the shortages of every order generated from it.
        /// </summary>
        private async Task VerificarItensFalta()
        {
            // A non-empty parent reference marks an order generated from another one.
            if (!Itens.Selecionado.Dto.OrdemProducaoReferenciaParent.IsObjectIdDefaultOrEmpty())
            {
                await VerificarItensEmFaltaDaOrdemProducaoSelecionada();
            }
            else
            {
                if (DialogoFactory.MostrarDialogoSimNao("Imprimir lista de matérias-primas de todas as ordens de produção geradas a partir dessa?") == MessageBoxResult.Yes)
                {
                    // Loads the orders whose parent reference is the selected order's id.
                    await ObterDtos(ordensProducaoDto =>
                    {
                        // Only stages not yet concluded count, summing QuantidadeFalta over their
                        // items across all orders. For example, pending stages missing 3 and 0
                        // give 3, so the report prints. An empty result sums to zero and leads to
                        // the confirmation message.
                        if (ordensProducaoDto.Sum(ordemProducaoDto => 
                            ordemProducaoDto.Etapas.Where(x => !x.Concluida).Sum(x => x.Itens.Sum(i => i.QuantidadeFalta))) > decimal.Zero)
                        {
                            // Groups the technical-sheet raw materials of all orders by product
                            // reference. Description, unit and available quantity come from the
                            // group's first entry, while needed and missing quantities are summed.
                            // For example, a product needing 5 in one order and 4 in another,
                            // missing 1 and 2, becomes one row with 9 needed and 3 missing.
                            ListaMateriasPrimasFalta impressoFicha = new ListaMateriasPrimasFalta(ordensProducaoDto
                                .Select(a => a.FichaTecnicaDto)
                                .SelectMany(x => x.EtapasProducao)
                                .SelectMany(z => z.MateriasPrimas)
                                .GroupBy(g => new { g.ProdutoReferencia })
                                .Select(s => new MateriaPrimaDto
                                {
                                    Descricao = s.FirstOrDefault().Descricao.ToStringEmptyWhenNull(),
                                    UnidadeMedida = s.FirstOrDefault().UnidadeMedida.ToStringEmptyWhenNull(),
                                    QuantidadeDisponivel = s.FirstOrDefault().QuantidadeDisponivel,
                                    QuantidadeNecessaria = s.Sum(i => i.QuantidadeNecessaria),
                                    QuantidadeFalta = s.Sum(i => i.QuantidadeFalta)
                                }));
                            _impressaoRelatorioService.ImprimirRelatorio(impressoFicha);
                        }
                        else
                        {
                            DialogoFactory.MostrarDialogoConfirma("Há matérias-primas suficientes para produzir!");
                        }
                    });
                }
                else
                {
                    await VerificarItensEmFaltaDaOrdemProducaoSelecionada();
                }
            }
        }

        /// <summary>
        /// Single-order version of the shortage check. It uses the same rule of counting only
        /// stages not concluded.
        /// </summary>
        private async Task VerificarItensEmFaltaDaOrdemProducaoSelecionada() =>
            await ObterDto(ordemProducaoDto =>
            {
                if (ordemProducaoDto.Etapas.Where(x => !x.Concluida).Sum(x => x.Itens.Sum(i => i.QuantidadeFalta)) > decimal.Zero)
                {
                    MateriasPrimasFalta impressoFicha = new MateriasPrimasFalta(ordemProducaoDto);
                    _impressaoRelatorioService.ImprimirRelatorio(impressoFicha);
                }
                else
                {
                    DialogoFactory.MostrarDialogoConfirma("Há matérias-primas suficientes para produzir!");
                }
            });

        /// <summary>
        /// The &amp;&amp; parts bind tighter than ||, which gives two cases. One is a multi-stage
        /// sheet with a status other than 2, 12 or 22. The other is a single-stage sheet whose
        /// status is exactly 1. For example, a single stage with status 3 returns false.
        /// </summary>
        private bool PodeVerificarItensFalta() => 
            HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && ((Itens.Selecionado.FichaTecnicaDto.EtapasProducao.Count() > 1 &&
                Itens.Selecionado.Dto.Situacao.Codigo != 2 &&
                Itens.Selecionado.Dto.Situacao.Codigo != 12 &&
                Itens.Selecionado.Dto.Situacao.Codigo != 22) ||
                Itens.Selecionado.FichaTecnicaDto.EtapasProducao.Count() == 1 && 
                Itens.Selecionado.Dto.Situacao.Codigo == 1);

        /// <summary>
        /// Holds the start date/time picked in AdicionarSituacao. AdicionarSituacaoHistorico later
        /// copies it into the history entry sent to the service.
        /// </summary>
        public DateTime DataHoraInicio
        {
            get => GetProperty<DateTime>(() => DataHoraInicio);
            set => SetProperty(() => DataHoraInicio, value);
        }

        public ICommand ControlarEtapasCommand { get; set; }
        public ICommand VerificarItensFaltaCommand { get; set; }
        public ICommand AdicionarSituacaoCommand { get; set; }
        
        /// <summary>
        /// obj is the command parameter. PodeAdicionarSituacao only enables the command for a
        /// SituacaoMovimentacaoDto, which this method converts and resolves by code.
        /// </summary>
        private async Task AdicionarSituacao(object obj)
        {
            try
            {
                // Any exception from this lookup or the later steps is caught below and shown as a
                // message.
                SituacaoMovimentacao situacao = MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.SituacoesMovimentacao.ObterPorCodigo(MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<SituacaoMovimentacaoDto>(obj).Codigo);
                if (situacao.Is<Iniciado>())
                {
                    // For the start status the dialog asks for a date/time, suggesting the current
                    // one. The entered value is stored before the result is checked.
                    MessageBoxResult res = DialogoFactory.MostrarDialogoEntradaDataInformacaoCarregada(out DateTime dataHoraInicio, DateTime.MinValue, "Data/hora início", $"Deseja {situacao.DescricaoComando.ToLower()} ordem de produção?", DateTime.Now);
                    DataHoraInicio = dataHoraInicio;
                    if (res != MessageBoxResult.OK) return;
                }
                else
                {
                    // Every other status only needs a yes/no confirmation.
                    if (DialogoFactory.MostrarDialogoSimNao($"Deseja {situacao.DescricaoComando.ToLower()} ordem de produção?") != MessageBoxResult.Yes)
                    {
                        return;
                    }
                }

                // Completion records no history here. It only opens the stock view for the
                // reloaded order.
                if (situacao.Is<Concluido>())
                {
                    await VerificarEstoque();
                    return;
                }
                // Starting is checked against raw materials only when the configuration disallows
                // production without them. Otherwise it falls through and records the status
                // directly.
                if (situacao.Is<Iniciado>() && !DadosSistema.ConfiguracaoDto.Industria.PermitirProducaoSemMateriaPrima.Valor)
                {
                    await VerificarMateriasPrimas(situacao);
                    return;
                }
                await AdicionarSituacaoHistorico(situacao);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Passes the reloaded order and true to EstoqueOrdemProducaoViewModel and navigates to the
        /// stock view. The navigation result is ignored.
        /// </summary>
        private async Task VerificarEstoque() =>
            await ObterDto(ordemProducaoDto =>
            {
                Navegar("EstoqueOrdemProducaoFichaView", result => { }, new NavigationParameters
                {
                    {typeof(EstoqueOrdemProducaoViewModel).Name, new EstoqueOrdemProducaoViewModel(ordemProducaoDto, true)}
                });
            });

        /// <summary>
        /// Unlike the shortage checks above, this sum covers every stage of the technical sheet,
        /// not just pending ones. When anything is missing, the status is never added, and the user
        /// may only choose to print the shortage report.
        /// </summary>
        private async Task VerificarMateriasPrimas(SituacaoMovimentacao situacao) =>
            await ObterDto(async ordemProducaoDto =>
            {
                if (ordemProducaoDto.FichaTecnicaDto.EtapasProducao.Sum(x => x.MateriasPrimas.Sum(i => i.QuantidadeFalta)) > decimal.Zero)
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Não foi possível iniciar a etapa de produção. Não há matérias-primas suficientes!" +
                                                            "\nDeseja imprimir relatório de itens em falta?") != MessageBoxResult.Yes)
                    {
                        return;
                    }

                    MateriasPrimasFalta impressoFicha = new MateriasPrimasFalta(ordemProducaoDto);
                    _impressaoRelatorioService.ImprimirRelatorio(impressoFicha);
                }
                else
                {
                    await AdicionarSituacaoHistorico(situacao);
                }
            });

        /// <summary>
        /// Asks for an observation, which is mandatory only for the Inutilizado status. It then
        /// shows a loader and sends a history entry for the selected order. On success, the
        /// returned order goes to Posicionar on the main thread.
        /// </summary>
        private async Task AdicionarSituacaoHistorico(SituacaoMovimentacao situacao)
        {
            string situacaoDescricao = string.Empty;
            // The dialog's result is ignored. The entered text is later passed through
            // ToStringEmptyWhenNull, so a null becomes an empty observation.
            DialogoFactory.MostrarDialogoEntradaString(out situacaoDescricao, "Observação", situacao.ObterDescricao(), new Pergunta(), observacaoObrigatoria: situacao.Is<Inutilizado>());
            LoaderProcessoService.MostrarLoader($"Adicionando situação {situacao.Descricao}...");
            var historicoOrdemProducao = new HistoricoIndustriaDto
            {
                OrdemProducaoReferencia = Itens.Selecionado.Dto.Id,
                Situacao = new SituacaoMovimentacaoDto { Codigo = situacao.Codigo },
                Observacao = situacaoDescricao.ToStringEmptyWhenNull(),
                NomeUsuario = DadosSistema.NomeUsuario,
                DataHoraInicio = DataHoraInicio
            };
            // The continuation runs after the service task ends. It hides the loader in both
            // outcomes and only touches the list when the call succeeded.
            await _service.Canal<IOrdemProducaoModuleService, Task<OrdemProducaoDto>>(service => service.AdicionarSituacaoAsync(historicoOrdemProducao))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() => Posicionar(task.Result));
                    }
                });
        }

        /// <summary>
        /// Shows the order number with the observation of its last history entry. It then reselects
        /// the row by Id, replaces it with the returned DTO and re-evaluates PodeEditar.
        /// </summary>
        private void Posicionar(OrdemProducaoDto ordemProducaoDto)
        {
            _notificacao.MostrarNotificacao($"Ordem de produção: {ordemProducaoDto.Numero} - {ordemProducaoDto.Historicos.LastOrDefault().Observacao}");
            Itens.Posicionar(x => x.Dto.Id.Equals(ordemProducaoDto.Id));
            Itens.Atualizar(ordemProducaoDto);
            PodeEditar();
        }

        /// <summary>
        /// This type check is the precondition AdicionarSituacao relies on when it converts obj.
        /// </summary>
        private bool PodeAdicionarSituacao(object obj) => obj is SituacaoMovimentacaoDto;

        public ICommand ImprimirCommand { get; set; }

        /// <summary>
        /// Prints with stages shown. ImprimirSemEtapas differs only in the flag it passes.
        /// </summary>
        private async Task Imprimir() => 
            await CriarImpresso(true);
        
        public ICommand ImprimirSemEtapasCommand { get; set; }

        private async Task ImprimirSemEtapas() => 
            await CriarImpresso(false);

        /// <summary>
        /// Has three paths. Status code 22 loads the order's disassemblies and prints them with the
        /// order. An order generated from another prints alone. A root order may print either
        /// itself or every order generated from it, separately or as one chain report.
        /// </summary>
        public async Task CriarImpresso(bool exibirEtapas)
        {
            if (Itens.Selecionado.Dto.Situacao.Codigo.Equals(22))
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                // Queries by the selected order's id, passing an empty string and
                // DateTime.MinValue for both dates.
                await _service.Canal<IOrdemProducaoRelatorioModuleService, Task<IEnumerable<DesmontagemRelatorioDto>>>(service => service.ObterDesmontagensAsync(string.Empty, Itens.Selecionado.Dto.Id, DateTime.MinValue, DateTime.MinValue))
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                        }
                        else
                        {
                            ThreadPrincipal.Executar(() =>
                                _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrdemProducao(Itens.Selecionado.Dto, exibirEtapas, task.Result)));
                        }
                    });
            }
            else
            {
                if (!Itens.Selecionado.Dto.OrdemProducaoReferenciaParent.IsObjectIdDefaultOrEmpty())
                {
                    _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrdemProducao(Itens.Selecionado.Dto, exibirEtapas));
                }
                else
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Imprimir todas as ordens de produção geradas a partir dessa?") == MessageBoxResult.Yes)
                    {
                        LoaderProcessoService.MostrarLoader("Processando...");
                        await _service.Canal<IOrdemProducaoRelatorioModuleService, Task<IEnumerable<OrdemProducaoDto>>>(service => service.ObterOrdensProducaoPorOrdemProducaoReferenciaParentAsync(Itens.Selecionado.Dto.Id))
                            .ContinueWith(task =>
                            {
                                LoaderProcessoService.EsconderLoader();
                                if (task.IsFaulted)
                                {
                                    HelperException.ShowLastException(task.Exception);
                                }
                                else
                                {
                                    // Copies the results into a list so either print path gets a
                                    // materialized collection.
                                    List<OrdemProducaoDto> ordens = new List<OrdemProducaoDto>();
                                    ordens.AddRange(task.Result);
                                    if (DialogoFactory.MostrarDialogoSimNao("Imprimir as ordens de produção separadamente?") == MessageBoxResult.Yes)
                                    {
                                        // ImprimirTudo starts its own thread and marshals its UI
                                        // work, so it is called straight from the continuation.
                                        ImprimirTudo(ordens, exibirEtapas);
                                    }
                                    else
                                    {
                                        ThreadPrincipal.Executar(() => _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrdensProducaoCadeia(ordens)));
                                    }
                                }
                            });
                    }
                    else
                    {
                        _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrdemProducao(Itens.Selecionado.Dto, exibirEtapas));
                    }
                }
            }
        }

        /// <summary>
        /// Builds one combined report on a new thread: the first order creates the report and each
        /// later order appends its pages. The preview and any error are shown on the main thread,
        /// and the loader is hidden in finally. With an empty list the report stays null and no
        /// preview appears.
        /// </summary>
        private void ImprimirTudo(IEnumerable<OrdemProducaoDto> ordensProducao, bool exibirEtapas)
        {
            XtraReport relatorio = null;
            LoaderProcessoService.MostrarLoader("Processando...");
            // The thread is started and the method returns at once, so callers don't wait for the
            // report.
            new Thread(() =>
            {
                try
                {
                    foreach (var dto in ordensProducao)
                    {
                        relatorio = ProcessarImpressao(relatorio, dto, exibirEtapas);
                    }
                    ThreadPrincipal.Executar(() =>
                    {
                        relatorio?.ShowPreviewDialog();
                    });
                }
                catch (Exception ex)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(ex);
                    });
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                }
            }).Start();
        }
        
        /// <summary>
        /// A null report means this is the first order, so a new report is processed. Later orders
        /// only contribute their pages. For example, three orders yield the first report plus the
        /// pages of the second and third, previewed as one. No disassembly list is passed.
        /// </summary>
        private XtraReport ProcessarImpressao(XtraReport relatorio, OrdemProducaoDto dto, bool exibirEtapas)
        {
            if (HelperObject.IsNull(relatorio))
            {
                relatorio = new ImpressoOrdemProducao(dto, exibirEtapas, null).Processar();
            }
            else
            {
                relatorio.Pages.AddRange(new ImpressoOrdemProducao(dto, exibirEtapas, null).Processar().Pages);
            }
            return relatorio;
        }

        /// <summary>
        /// Besides a valid selection, the user must be allowed to view technical sheets.
        /// </summary>
        private bool PodeImprimir() => 
            HelperObject.IsNotNull(Itens) && DadosSistema.PermitirVisualizarFichaTecnica && Itens.SelecionadoValido;

        public ICommand ImprimirControleEtapaCommand { get; set; }

        /// <summary>
        /// Prints the stage control sheet from the reloaded order's own stages.
        /// </summary>
        private async Task ImprimirControleEtapa()
        {
            await ObterDto(ordemProducaoDto =>
            {
                _impressaoRelatorioService.ImprimirRelatorio(new ImpressoControleEtapa(ordemProducaoDto, ordemProducaoDto.Etapas));
            });
        }

        /// <summary>
        /// Loads the selected order by id. On failure, the exception is shown and callback is never
        /// invoked. On success, callback runs through ThreadPrincipal.Executar so it can touch the
        /// UI.
        /// </summary>
        private async Task ObterDto(Action<OrdemProducaoDto> callback)
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            await _service.Canal<IOrdemProducaoModuleService, Task<OrdemProducaoDto>>(service => service.ObterOrdemProducaoDtoAsync(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() => callback(task.Result));
                    }
                });
        }

        /// <summary>
        /// Same pattern as ObterDto, but returns the orders generated from the selected one.
        /// </summary>
        private async Task ObterDtos(Action<IEnumerable<OrdemProducaoDto>> callback)
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            await _service.Canal<IOrdemProducaoRelatorioModuleService, Task<IEnumerable<OrdemProducaoDto>>>(service => service.ObterOrdensProducaoPorOrdemProducaoReferenciaParentAsync(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() => callback(task.Result));
                    }
                });
        }

        public ICommand ImprimirOrdemDesmontagemCommand { get; set; }

        /// <summary>
        /// Loads the disassembly DTO for the selected order and prints its report.
        /// </summary>
        private async Task ImprimirOrdemDesmontagem() => 
            await ObterOrdemDesmontagemDto(ordemDesmontagemDto => _impressaoRelatorioService.ImprimirRelatorio(new ImpressoOrdemDesmontagem(ordemDesmontagemDto)));

        /// <summary>
        /// Enabled only for status code 2.
        /// </summary>
        private bool PodeImprimirOrdemDesmontagem() => 
            HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 2;

        public ICommand DesmontarCommand { get; set; }

        /// <summary>
        /// Loads the disassembly DTO and navigates to the disassembly view with a new
        /// DesmontarViewModel. The navigation result is ignored.
        /// </summary>
        private async Task Desmontar() =>
            await ObterOrdemDesmontagemDto(ordemDesmontagemDto =>
            {
                Navegar("DesmontarFichaView", result => { }, new NavigationParameters
                {
                    {typeof(DesmontarViewModel).Name, new DesmontarViewModel(ordemDesmontagemDto)}
                });
            });

        /// <summary>
        /// Needs the order's own PodeDesmontar flag, status code 2 and the PermitirDesmontar
        /// permission on the production order module.
        /// </summary>
        private bool PodeDesmontar() => 
            HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && 
            Itens.Selecionado.Dto.PodeDesmontar && 
            Itens.Selecionado.Dto.Situacao.Codigo == 2 &&
            DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.OrdemProducao, PermitirDesmontar>();

        /// <summary>
        /// Same loader, fault and main-thread pattern as ObterDto, for the disassembly DTO.
        /// </summary>
        private async Task ObterOrdemDesmontagemDto(Action<OrdemDesmontagemDto> callback)
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            await _service.Canal<IOrdemProducaoModuleService, Task<OrdemDesmontagemDto>>(service => service.ObterOrdemDesmontagemDtoAsync(Itens.Selecionado.Dto.Id))
                .ContinueWith(task => {
                    LoaderProcessoService.EsconderLoader();
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        ThreadPrincipal.Executar(() => callback(task.Result));
                    }
                });
        }

        public ICommand VisualizarRelatorioCommand { get; set; }
        
        /// <summary>
        /// Maximizes the resolution before opening the report view. The VoltarAction parameter
        /// restores it when the user goes back, passed along with the ItemModuloCreator value 104.
        /// </summary>
        private void VisualizarRelatorio()
        {
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();
            Navegar("RelatorioFichaView",
                navigationResult =>
                {
                }, new NavigationParameters { { "ItemModuloCreator", 104 }, { "VoltarAction", new Action(() =>
                    {
                        HelperObject.To<ResolucaoBase>(Resolucao).Restaurar();
                    })} });

        }

        /// <summary>
        /// Checks the VisualizarRelatorio permission on the Industria module.
        /// </summary>
        private bool PodeVisualizarRelatorio() => DadosSistema.VerificarPermissao<Industria, VisualizarRelatorio>();

        public ICommand GerarEtiquetaCommand { get; set; }
        
        private bool PodeImprimirEtiqueta() => HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && !PodeSelecionar();

        /// <summary>
        /// Calls the service synchronously for the produced product's company record and takes the
        /// first one, or null when none comes back. The label view gets a new random ID, that
        /// record and the quantity formatted with two decimals. For example, 12.5 becomes "12.50",
        /// with the current culture's separator.
        /// </summary>
        private void ImprimirEtiqueta()
        {
            ProdutoServicoEmpresaDto dto =
                _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service =>
                    service.ObterProdutoServicoEmpresaPorIdProdutoServico(new[] { Itens.Selecionado.Dto.ProdutoProduzidoReferencia })).FirstOrDefault();

            NavigationParameters navParameters = new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "dto", dto },
                { "quantidade", Itens.Selecionado.Dto.Quantidade.ToString("F2") }
            };
            NavigationService.Region.RequestNavigate("EtiquetaImpressaoFichaView",
                result =>
                {
                }, navParameters);
        }

        public ICommand MostrarCadeiaOrdensGeradasCommand { get; set; }

        /// <summary>
        /// Limited to root orders, those without a parent reference, and only while selection mode
        /// is off.
        /// </summary>
        private bool PodeMostrarCadeiaOrdensGeradas() => 
            HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && !PodeSelecionar() && 
            Itens.Selecionado.Dto.OrdemProducaoReferenciaParent.IsObjectIdDefaultOrEmpty();

        /// <summary>
        /// Searches using the selected order's id as the search text. The text is cleared right
        /// after so it doesn't stay in the search context.
        /// </summary>
        private void MostrarCadeiaOrdensGeradas()
        {
            Pesquisa.Contexto.Informacao = Itens.Selecionado.Dto.Id;
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
            Pesquisa.Contexto.Informacao = string.Empty;
        }
        
        /// <summary>
        /// A missing or null PodeSelecionar parameter allows selection, and any other value is cast
        /// to bool. A non-empty InformacaoPesquisa runs a search and then clears the text. The
        /// callback parameter is stored, or null if absent or of another type.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            var possoSelecionar = navigationParameters["PodeSelecionar"];
            _podeSelecionar = HelperObject.IsNull(possoSelecionar) || (bool)possoSelecionar;
            if (navigationParameters["InformacaoPesquisa"] is string informacaoPesquisa &&
                !string.IsNullOrEmpty(informacaoPesquisa))
            {
                Pesquisa.Contexto.Informacao = informacaoPesquisa;
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
                Pesquisa.Contexto.Informacao = string.Empty;
            }
            _selecaoNavigateParameterCallBackWithService = navigationParameters["ISelecaoNavigateParameterCallBack"] as ISelecaoNavigateParameterCallBack;
        }

        /// <summary>
        /// After the base handling, hands the selected DTO and the service to the stored callback,
        /// if any.
        /// </summary>
        protected override void ProcessarParametroRetornadoCustom(OrdemProducaoDto dto)
        {
            base.ProcessarParametroRetornadoCustom(dto);

            _selecaoNavigateParameterCallBackWithService?.Executar(Itens.ObterDtoItemSelecionado(), _service);
        }
        
        /// <summary>
        /// Waits on the programming lookup through Result. Editing proceeds only when the lookup
        /// returns the ProgramacaoIndustriaDtoNull object and the order has no linked orders.
        /// Otherwise a message explains why, and a completed task is returned.
        /// </summary>
        protected override Task Editar()
        {
            Task<ProgramacaoIndustriaDto> taskProgramacao =
                _service.Canal<IProgramacaoIndustriaModuleService, Task<ProgramacaoIndustriaDto>>(service =>
                    service.ObterPorOrdemProducaoId(Itens.Selecionado.Dto.Id));
            if (taskProgramacao.Result.Is<ProgramacaoIndustriaDtoNull>())
            {
                if (!Itens.Selecionado.Dto.PossuiOrdemProducaoVinculada)
                {
                    return base.Editar();
                }
                DialogoFactory.MostrarDialogoConfirma("Ordem de produção não pode ser editada, pois possui ordens de produção vinculadas.");
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("Ordem de produção não pode ser editada, pois está vinculada com a programação {0}.", taskProgramacao.Result.Descricao));
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// On top of the base rule, only status code 1 can be edited.
        /// </summary>
        public override bool PodeEditar()
        {
            if (base.PodeEditar())
            {
                var codigoSituacao = Itens.Selecionado.Dto.Situacao.Codigo;
                return codigoSituacao.Equals(1);
            }
            return false;
        }

        /// <summary>
        /// Combines the base rule with the navigation flag. A screen opened with PodeSelecionar
        /// false therefore enables the label and order-chain commands.
        /// </summary>
        protected override bool PodeSelecionar() => base.PodeSelecionar() && _podeSelecionar;
    }
}
