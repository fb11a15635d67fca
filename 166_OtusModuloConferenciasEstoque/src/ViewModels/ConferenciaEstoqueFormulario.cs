/*
 * Form for a ConferenciaEstoqueDto that builds two tabs over the same Dto: the main item view
 * model and the difference view model. The difference view model raises AbrirMovimentacao, and the
 * handler turns those shortfalls or surpluses into entry or exit movements through the service and
 * navigates to the resulting screen. Before that handler runs, the host must call SetarService and
 * SetarNavigation. The import action reads a .txt file into the main view model and writes any
 * rejected lines to a side file. Each tab change copies the main items into the difference view
 * model.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Atributos;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Extension;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.ViewModel.ModelException;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Abas;
using Prism.Regions;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{
    public sealed class ConferenciaEstoqueFormulario : FormularioEntity<ConferenciaEstoqueDto>
    {
        /// <summary>
        /// Set only through SetarService; OnAbrirMovimentacao uses it with no null check, so a
        /// missing service ends up in the catch block.
        /// </summary>
        private IWService _service;

        public ConferenciaEstoqueFormulario(ConferenciaEstoqueDto dto) : base(dto)
        {
            // Both view models wrap the same Dto instance, and the event subscription here is
            // undone in Dispose.
            _conferenciaEstoqueDiferencaViewModel = new ConferenciaEstoqueDiferencaViewModel(Dto);
            ConferenciaEstoqueViewModel = new ConferenciaEstoqueViewModel(Dto);

            _conferenciaEstoqueDiferencaViewModel.AbrirMovimentacao += OnAbrirMovimentacao;

            // The main item tab is added first; PosicionarNaPrimeiraAba after an import relies on
            // it being the first tab.
            AdicionarProjetarAbas(new ConferenciaEstoqueAbaViewModel(ConferenciaEstoqueViewModel));
            AdicionarProjetarAbas(new ConferenciaEstoqueDiferencaAbaViewModel(_conferenciaEstoqueDiferencaViewModel));
        }

        public ConferenciaEstoqueViewModel ConferenciaEstoqueViewModel { get; }

        public void SetarService(IWService service)
        {
            _service = service;
            // The service is also forwarded to the main view model, which keeps its own reference.
            ConferenciaEstoqueViewModel.SetarService(service);
        }

        private readonly ConferenciaEstoqueDiferencaViewModel _conferenciaEstoqueDiferencaViewModel;

        /// <summary>
        /// Host-supplied navigation callback: view name, result callback, parameters. It is cleared
        /// in Dispose, and OnAbrirMovimentacao calls it without a null check.
        /// </summary>
        private Action<string, Action<NavigationResult>, NavigationParameters> _navegar;
        internal void SetarNavigation(Action<string, Action<NavigationResult>, NavigationParameters> navegar)
        {
            _navegar = navegar;
        }

        internal void SetarNavigationProduto(Action<object> navegar)
        {
            ConferenciaEstoqueViewModel.SetarNavegar(navegar);
        }
    
        /// <summary>
        /// Async void event handler. It picks the CFOP reference by direction and aborts with a
        /// dialog if that reference is empty. Each item becomes a tuple of product reference and
        /// stock, using EstoqueFalta for entries and EstoqueSobra for exits. It then takes one of
        /// three paths: note correction entry, other entry, or exit.
        /// </summary>
        private async void OnAbrirMovimentacao(object sender, AbrirMovimentacaoEvent abrirMovimentacaoEvent)
        {
            try
            {
                ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Processando..."); });

                var cfopReferencia = abrirMovimentacaoEvent.Entrada
                    ? DadosSistema.ConfiguracaoDto.Entrada.CfopPadraoEntradaAjusteMercadoria.Referencia
                    : DadosSistema.ConfiguracaoDto.Saida.CfopPadraoSaidaAjusteMercadoria.Referencia;
                if (string.IsNullOrEmpty(cfopReferencia))
                {
                    var entradaouSaida = abrirMovimentacaoEvent.Entrada ? "Entradas" : "Saídas";
                    DialogoFactory.MostrarDialogoConfirma($"CFOP padrão para nota de correção de estoque não indicada nas Configurações > {entradaouSaida} > CFOP padrão para nota fiscal de ajuste de estoque.");
                    return;
                }

                var produtos = abrirMovimentacaoEvent.Itens.Itens
                    .Select(x => new Tuple<string, MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto>(x.ProdutoServicoEmpresaReferencia, abrirMovimentacaoEvent.Entrada ? x.EstoqueFalta : x.EstoqueSobra)).ToList();

                var idsMovimentacoesAdicionadas = new List<string>();

                if (abrirMovimentacaoEvent.Entrada &&
                    abrirMovimentacaoEvent.TipoMovimentacao == TipoMovimentacao.EntradaNotaCorrecaoEstoque)
                {
                    // Large correction entries use the multi-movement call: 991 products go this
                    // way, while 990 or fewer produce a single MovimentacaoDto below.
                    if (produtos.Count > 990)
                    {
                        idsMovimentacoesAdicionadas.AddRange(await
                            _service.Canal<IMovimentacaoEntradaModuleService, Task<IEnumerable<string>>>(
                                service => service.ObterMovimentacoesConferenciaEstoque(produtos, cfopReferencia,
                                  TipoPrecoTransferencia.UltimaCompra,
                                    abrirMovimentacaoEvent.TipoMovimentacao)));
                        // Ids are joined with "|", so ids a and b become "a|b" for the list
                        // filter.
                        var ids = string.Join("|", idsMovimentacoesAdicionadas.Select(x => x));
                        const string controlaLista = "MovimentacaoEntradaListaView";
                        DialogoFactory.MostrarDialogoConfirma("Edite a(s) nota(s) de compra e informe a numeração!");
                        _navegar(controlaLista, result => { }, new NavigationParameters { { "PesquisarNotaCompraConferencia", ids } });
                        return;
                    }

                    var movimentacaoDto = await
                      _service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoDto>>(
                          service => service.ObterMovimentacaoConferenciaEstoque(produtos, cfopReferencia,
                              TipoPrecoTransferencia.UltimaCompra,
                              abrirMovimentacaoEvent.TipoMovimentacao));

                // Single-note path: the DTO itself is handed to the add form instead of a list
                // filter.
                const string controlaForm = "NotaFiscalCompraFichaAdicionarView";
                    _navegar(controlaForm, result => { }, new NavigationParameters { { "MovimentacaoDto", movimentacaoDto } });
                    return;
                }

                // Any other entry type always takes the multi-movement route, with no item-count
                // threshold.
                if (abrirMovimentacaoEvent.Entrada)
                {
                    idsMovimentacoesAdicionadas.AddRange(await
                        _service.Canal<IMovimentacaoEntradaModuleService, Task<IEnumerable<string>>>(
                            service => service.ObterMovimentacoesConferenciaEstoque(produtos, cfopReferencia,
                              TipoPrecoTransferencia.UltimaCompra,
                                abrirMovimentacaoEvent.TipoMovimentacao)));
                    var ids = string.Join("|", idsMovimentacoesAdicionadas.Select(x => x));
                    const string controlaLista = "MovimentacaoEntradaListaView";
                    _navegar(controlaLista, result => { }, new NavigationParameters { { "PesquisarNfesConferencia", ids } });
                    return;
                }

                // Exit path only: the user picks the price type, and exits also send the sales
                // department reference.
                var valoresTipoPreco = HelperEnum.ObterParDeValores<TipoPrecoTransferencia>();
                var selecionado = DialogoFactory.MostrarDialogoComboBox("Qual preço utilizar nos itens lançados manualmente?", "Preço dos itens", valoresTipoPreco);
                // NaoUtilizar is replaced by UltimaCompra, so the service never receives
                // NaoUtilizar from this path.
                var tipoPrecoNotaTransferencia = selecionado.Value == TipoPrecoTransferencia.NaoUtilizar ? TipoPrecoTransferencia.UltimaCompra : selecionado.Value;

                idsMovimentacoesAdicionadas.AddRange(await
                        _service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<string>>>(
                            service => service.ObterMovimentacoesConferenciaEstoque(produtos, cfopReferencia,
                            tipoPrecoNotaTransferencia,
                                    DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                                    abrirMovimentacaoEvent.TipoMovimentacao)));

                var idsSaidas = string.Join("|", idsMovimentacoesAdicionadas.Select(x => x));
                const string controla = "MovimentacaoSaidaListaView";
                _navegar(controla, result => { }, new NavigationParameters { { "PesquisarNfesConferencia", idsSaidas } });
                return;

            }
            catch (Exception ex)
            {
                // The loader is hidden here before the exception is shown, and the finally block
                // hides it again on every path, including the early returns.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                ex.ShowLastException();
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        protected override void OnAlterouAbaSelecionadaEvent(IAbaViewModelBase e)
        {
            base.OnAlterouAbaSelecionadaEvent(e);
            // Passes a copy of the current main items on every tab change, so the difference tab
            // reflects edits made in the main tab.
            _conferenciaEstoqueDiferencaViewModel.SetarItens(ConferenciaEstoqueViewModel.Itens.Itens.ToList());
        }

        public Action SetarImportarArquivoColetorDadosCommand()
        {
            // Returns a new closure on each call; the caller decides where it is stored and run.
            return ImportarArquivoColetorDados();
        }
        private Action ImportarArquivoColetorDados()
        {
            return () =>
            {
                var abrir = new OpenFileDialog { Multiselect = false, Filter = @"Arquivos de texto (*.txt)|*.txt;" };
                try
                {
                    abrir.ShowDialog();

                    // The ShowDialog result is ignored; an empty FileName is what marks a
                    // cancelled dialog, and the finally block still runs Reset.
                    if (string.IsNullOrEmpty(abrir.FileName))
                    {
                        return;
                    }

                    // Encoding.Default is the system's default encoding, so the file is read as
                    // that encoding rather than as UTF-8.
                    var aquivo = File.ReadAllLines(abrir.FileName, Encoding.Default);
                    // AdicionarItens returns the lines it could not import, which feed the report
                    // file.
                    var naoImportados = ConferenciaEstoqueViewModel.AdicionarItens(aquivo);

                    ProcessarNaoImportados(abrir, naoImportados);
                    PosicionarNaPrimeiraAba();
                }
                finally
                {
                    // Reset clears the dialog's FileName, so the next run starts empty.
                    abrir.Reset();
                }
            };
        }

        /// <summary>
        /// Writes rejected codes next to the source file and tells the user. Nothing happens when
        /// the sequence is empty. Any failure while writing is swallowed, and then no dialog
        /// appears.
        /// </summary>
        private static void ProcessarNaoImportados(FileDialog abrir, IEnumerable<string> naoImportados)
        {
            try
            {
                if (!naoImportados.Any())
                {
                    return;
                }

                // Keeps the name up to its first dot: C:\x\coleta.v2.txt gives
                // C:\x\coleta_NaoImportados.txt.
                var caminhoNaoImportados = $"{Path.GetDirectoryName(abrir.FileName)}\\{abrir.SafeFileName.Split('.')[0]}_NaoImportados.txt";
                // Truncates or creates the file first, because the StreamWriter below opens it in
                // append mode.
                File.WriteAllText(caminhoNaoImportados, string.Empty);
                using (var writer = new StreamWriter(caminhoNaoImportados, true))
                {
                    writer.WriteLine("Códigos não importados para a conferência de estoque");
                    writer.WriteLine($"Arquivo original: {abrir.SafeFileName}");
                    foreach (var item in naoImportados)
                    {
                        writer.WriteLine($"{item}");
                    }
                }

                DialogoFactory.MostrarDialogoConfirma(
                    $"O arquivo {abrir.FileName} foi importado parcialmente.\n\nVerifique o arquivo {caminhoNaoImportados}");
            }
            catch (Exception)
            {
                // não processar
            }
        }

        public override void Dispose()
        {
            // Unsubscribing stops the difference view model from keeping this form alive or
            // calling into it after disposal.
            _conferenciaEstoqueDiferencaViewModel.AbrirMovimentacao -= OnAbrirMovimentacao;
            _navegar = null;
            base.Dispose();
        }
    }
}
