/*
 * Runs a tab-based product lookup wizard: the user picks products on a selection tab, checks them
 * against a remote service, and then applies the results. Avancar splits the chosen products by
 * whether they have a barcode and opens the barcode tab first, or opens the no-barcode tab
 * directly when no product has one. ConsultarProdutos runs the lookup for whichever tab is
 * selected, and ProcessarProdutos sends the updatable products to AtualizarProdutosConsultados
 * before opening the next tab. The terminou/processou flags are shared by the Pode* checks, so
 * each tab can be queried once and then processed once. A separate pending-products tab can be
 * opened only from the selection tab, and the sent-for-analysis tab that processing creates can be
 * printed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ParametrizaSoft;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Microsoft.Practices.Unity;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Interactivity;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace Otus.Modulo.ConsultasProduto.ViewModels
{
    public class ConsultaProdutoFormulario : Formulario
    {
        /// <summary>
        /// Passed into every child view model that queries products, so all tabs use the same
        /// service instance.
        /// </summary>
        private readonly ApiParametrizaSoftService _apiParametrizaSoftService;
        /// <summary>
        /// Built once in the constructor from the incoming products; its selection feeds Avancar
        /// and its validity gates PodeAvancar.
        /// </summary>
        private readonly SelecaoProdutoViewModel _selecaoProdutoViewModel;
        private readonly SelecaoProdutoAbaViewModel _selecaoProdutoAbaViewModel;

        /// <summary>
        /// Null until Avancar finds at least one selected product with a barcode.
        /// </summary>
        private SelecionadosComCodigoBarrasAbaViewModel _selecionadosComCodigoBarrasAbaViewModel;
        private SelecionadosComCodigoBarrasViewModel _selecionadosComCodigoBarrasViewModel;

        /// <summary>
        /// Null until CriarAbaProdutosSemCodigoBarras has at least one product to show.
        /// </summary>
        private SelecionadosSemCodigoBarrasViewModel _selecionadosSemCodigoBarrasViewModel;
        private SelecionadosSemCodigoBarrasAbaViewModel _selecionadosSemCodigoBarrasAbaViewModel;

        /// <summary>
        /// Set by Avancar and read again later when the no-barcode products are split off.
        /// </summary>
        private IEnumerable<ConsultaProdutoDto> _produtosSelecionados;

        /// <summary>
        /// Set in the continuation after a tab's lookup completes; this enables processing for that
        /// tab and disables querying it again.
        /// </summary>
        private bool _terminouConsultaComCodigoBarras;
        private bool _terminouConsultaSemCodigoBarras;
        private bool _terminouConsultaProdutosPendentes;

        private EnviadosParaAnaliseViewModel _enviadosParaAnaliseViewModel;
        private EnviadosParaAnaliseAbaViewModel _enviadosParaAnaliseAbaViewModel;

        /// <summary>
        /// Set after processing a tab's results, so PodeProcessarProdutos turns off for that tab.
        /// </summary>
        private bool _processouConsultaComCodigoBarras;
        private bool _processouConsultaSemCodigoBarras;

        private ConsultaProdutoPendenteAbaViewModel _consultaProdutoPendenteAbaViewModel;
        private ConsultaProdutoPendenteViewModel _consultaProdutoPendenteViewModel;

        public ConsultaProdutoFormulario(IEnumerable<ConsultaProdutoDto> produtos, ApiParametrizaSoftService apiApiParametrizaSoftService)
        {
            // The selection tab is the only tab at construction time, so positioning on the first
            // tab selects it.
            _apiParametrizaSoftService = apiApiParametrizaSoftService;
            _selecaoProdutoViewModel = new SelecaoProdutoViewModel(produtos);
            _selecaoProdutoAbaViewModel = new SelecaoProdutoAbaViewModel(_selecaoProdutoViewModel);
            AdicionarProjetarAbas(_selecaoProdutoAbaViewModel);
            PosicionarNaPrimeiraAba();
        }

        /// <summary>
        /// The pending lookup can be opened only while the selection tab is active.
        /// </summary>
        public bool PodeConsultarProdutosPendentes()
        {
            return ViewModelAbaSelecionada.Is<SelecaoProdutoViewModel>();
        }

        public void ConsultarProdutosPendentes()
        {
            CriarAbaConsultaProdutosPendentes();
        }

        private void CriarAbaConsultaProdutosPendentes()
        {
            // If a pending tab already exists, it is not created again; the method just moves to
            // the last tab.
            if (Abas.Any(x => x.ViewModel.Is<ConsultaProdutoPendenteViewModel>()))
            {
                PosicionarNaUltimaAba();
                return;
            }

            _consultaProdutoPendenteViewModel = new ConsultaProdutoPendenteViewModel(_apiParametrizaSoftService);

            _consultaProdutoPendenteAbaViewModel = new ConsultaProdutoPendenteAbaViewModel(_consultaProdutoPendenteViewModel);

            AdicionarAba(_consultaProdutoPendenteAbaViewModel);

            PosicionarNaUltimaAba();
        }

        /// <summary>
        ///  Passa os produtos para serem pesquisados      
        /// </summary>
        public void Avancar(object obj)
        {
            // The user must confirm before anything changes; any answer other than Yes leaves
            // every tab and field as it was.
            MessageBoxResult resultado = DialogoFactory.MostrarDialogoSimNao("Atenção! É recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?");

            if (resultado != MessageBoxResult.Yes)
            {
                return;
            }

            // The pending-products tab is removed as soon as the user confirms, even if the
            // selection then turns out to be empty.
            RemoverAba(_consultaProdutoPendenteAbaViewModel);

            // obj is the selection argument from the view; when it yields no products the method
            // stops here and the selection tab stays active.
            _produtosSelecionados = _selecaoProdutoViewModel.RetornarItensSelecionados(obj);

            if (!_produtosSelecionados.Any())
                return;

            // Deactivating the selection tab keeps the chosen set fixed while the later tabs work
            // on it.
            _selecaoProdutoAbaViewModel.Desativar();

            // Products whose barcode is null or empty are left for later. For example, with 5
            // selected and 3 barcodes, the barcode tab gets 3, and the other 2 wait until the
            // barcode results are processed.
            var produtosComCodigoBarras = _produtosSelecionados.Where(x => !string.IsNullOrEmpty(x.CodigoBarras));

            if (produtosComCodigoBarras.Any())
            {
                _selecionadosComCodigoBarrasViewModel = new SelecionadosComCodigoBarrasViewModel(produtosComCodigoBarras, _apiParametrizaSoftService);
                _selecionadosComCodigoBarrasAbaViewModel = new SelecionadosComCodigoBarrasAbaViewModel(_selecionadosComCodigoBarrasViewModel);
                AdicionarAba(_selecionadosComCodigoBarrasAbaViewModel);
                PosicionarNaUltimaAba();
            }
            else
            {
                CriarAbaProdutosSemCodigoBarras();
            }
        }

        /// <summary>
        /// Builds the no-barcode tab from the selected products that have an empty barcode, plus
        /// any products the barcode lookup could not resolve.
        /// </summary>
        private void CriarAbaProdutosSemCodigoBarras(IEnumerable<ConsultaProdutoDto> produtosNaoConsultadosViaCodigoBarras = null)
        {
            var produtosSemCodigoBarras = _produtosSelecionados.Where(x => string.IsNullOrEmpty(x.CodigoBarras));

            if (produtosNaoConsultadosViaCodigoBarras.IsNotNull())
            {
                // Union drops entries that ConsultaProdutoDto equality treats as duplicates, so a
                // product cannot appear twice in the merged list.
                produtosSemCodigoBarras = produtosSemCodigoBarras.Union(produtosNaoConsultadosViaCodigoBarras);
            }

            // With nothing to show, no tab is added and the wizard does not move on.
            if (!produtosSemCodigoBarras.Any())
                return;

            _selecionadosSemCodigoBarrasViewModel = new SelecionadosSemCodigoBarrasViewModel(produtosSemCodigoBarras, _apiParametrizaSoftService);
            _selecionadosSemCodigoBarrasAbaViewModel = new SelecionadosSemCodigoBarrasAbaViewModel(_selecionadosSemCodigoBarrasViewModel);
            AdicionarAba(_selecionadosSemCodigoBarrasAbaViewModel);
            PosicionarNaUltimaAba();
        }

        public bool PodeAvancar(object obj)
        {
            // Advancing needs a non-null selection argument, the selection tab focused, and a
            // valid selection view model.
            return obj.IsNotNull() && ViewModelAbaSelecionada.Is<SelecaoProdutoViewModel>() && _selecaoProdutoViewModel.Valido;
        }

        /// <summary>
        /// Dispatches on the type of the focused tab. Each branch hides the loader and sets that
        /// tab's done flag in a ContinueWith, which runs whether the lookup succeeds or faults.
        /// </summary>
        public async Task ConsultarProdutos()
        {
            ThreadPrincipal.Executar(() =>
            {
                LoaderProcessoService.MostrarLoader("Processando...");
            });

            if (ViewModelAbaSelecionada.Is<SelecionadosComCodigoBarrasViewModel>())
            {
                await _selecionadosComCodigoBarrasViewModel.Consultar()
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        _terminouConsultaComCodigoBarras = true;
                        // Tells the user that the next step is the Processar command.
                        DialogoFactory.MostrarDialogoConfirma("Consulte as divergências encontradas e clique em 'F7 - Processar' para atualizar os produtos");
                    });
            }
            else if (ViewModelAbaSelecionada.Is<SelecionadosSemCodigoBarrasViewModel>())
            {
                ThreadPrincipal.Executar(() =>
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                });

                await _selecionadosSemCodigoBarrasViewModel.Consultar()
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        _terminouConsultaSemCodigoBarras = true;
                        DialogoFactory.MostrarDialogoConfirma("Consulte as divergências encontradas e clique em 'F7 - Processar' para atualizar os produtos");
                    });
            }
            else if (ViewModelAbaSelecionada.Is<ConsultaProdutoPendenteViewModel>())
            {
                // The pending lookup finishes without a dialog; only the flag and the loader
                // change.
                await _consultaProdutoPendenteViewModel.Consultar()
                    .ContinueWith(task =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        _terminouConsultaProdutosPendentes = true;
                    });
            }
        }

        public bool PodeConsultarProdutos()
        {
            // Each clause pairs a tab type with its own conditions: the tab view model is valid
            // (not checked for the pending tab) and the lookup has not run yet. After one run the
            // command stays disabled for that tab.
            return (ViewModelAbaSelecionada.Is<SelecionadosComCodigoBarrasViewModel>() && _selecionadosComCodigoBarrasAbaViewModel.Valido && !_terminouConsultaComCodigoBarras) ||
                (ViewModelAbaSelecionada.Is<SelecionadosSemCodigoBarrasViewModel>() && _selecionadosSemCodigoBarrasAbaViewModel.Valido && !_terminouConsultaSemCodigoBarras) ||
                (ViewModelAbaSelecionada.Is<ConsultaProdutoPendenteViewModel>() && !_terminouConsultaProdutosPendentes);
        }

        public bool PodeProcessarProdutos()
        {
            // Processing also requires the Atualizar permission on ConsultaProduto. The pending
            // tab has no processed flag, so after its lookup it can be processed again.
            return DadosSistema.VerificarPermissao<ConsultaProduto, Atualizar>() && ((ViewModelAbaSelecionada.Is<SelecionadosComCodigoBarrasViewModel>() && _terminouConsultaComCodigoBarras && !_processouConsultaComCodigoBarras) ||
                    (ViewModelAbaSelecionada.Is<SelecionadosSemCodigoBarrasViewModel>() && _terminouConsultaSemCodigoBarras && !_processouConsultaSemCodigoBarras) ||
                    (ViewModelAbaSelecionada.Is<ConsultaProdutoPendenteViewModel>() && _terminouConsultaProdutosPendentes));
        }

        public async Task ProcessarProdutos()
        {
            if (ViewModelAbaSelecionada.Is<SelecionadosComCodigoBarrasViewModel>())
            {
                // Only the products the barcode view model marks as updatable are sent to the
                // service.
                var listaProdutosParaAtualizar = _selecionadosComCodigoBarrasViewModel.ObterProdutosPodeAtualizar();

                if (listaProdutosParaAtualizar.Any())
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.MostrarLoader("Processando...");
                    });

                    var serviceService = DadosSistema.GetService();

                    try
                    {
                        // The remote call returns a list of error messages. A non-empty list is
                        // written to a desktop file and reported, and an empty list means every
                        // product was updated.
                        await serviceService.Canal<IParametrizaSoftModuleService, Task<IEnumerable<string>>>(
                        x => x.AtualizarProdutosConsultados(listaProdutosParaAtualizar))
                        .ContinueWith(task =>
                        {
                            if (task.IsFaulted)
                            {
                                HelperException.ShowLastException(task.Exception);
                            }

                            if (task.Result.Any())
                            {
                                var nomeArquivo = SalvarArquivoDeErros(task.Result);

                                DialogoFactory.MostrarDialogoConfirma(string.Format("Ocorreram erros durante o processo. \r\nVerifique o arquivo {0} na área de trabalho", nomeArquivo));
                            }
                            else
                            {
                                DialogoFactory.MostrarDialogoConfirma("Os produtos com código de barras foram atualizados");
                            }

                            // Marks the barcode tab as processed, which disables
                            // PodeProcessarProdutos for it.
                            _processouConsultaComCodigoBarras = true;
                        });


                    }
                    catch (Exception e)
                    {
                        HelperException.ShowLastException(e);
                    }

                    finally
                    {
                        LoaderProcessoService.EsconderLoader();
                    }
                }
                else
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum produto apresentou divergência na consulta");
                }

                // These steps run whether or not anything was sent, so the wizard always moves
                // from the barcode tab to the no-barcode stage.
                _selecionadosComCodigoBarrasAbaViewModel.Desativar();

                // Products the barcode lookup could not resolve are passed on and merged into the
                // no-barcode tab.
                var produtosNaoConsultadosViaCodigoBarras = _selecionadosComCodigoBarrasViewModel.ObterProdutosNaoConsultados();

                CriarAbaProdutosSemCodigoBarras(produtosNaoConsultadosViaCodigoBarras);
            }
            else if (ViewModelAbaSelecionada.Is<SelecionadosSemCodigoBarrasViewModel>())
            {
                var listaProdutosParaAtualizar = _selecionadosSemCodigoBarrasViewModel.ObterProdutosPodeAtualizar();

                // Collects summary lines that are shown together in one dialog at the end. A
                // newline is added before each new line only when text is already present.
                string resumo = string.Empty;

                if (listaProdutosParaAtualizar.Any())
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.MostrarLoader("Processando...");
                    });

                    var serviceService = DadosSistema.GetService();

                    try
                    {
                        await serviceService.Canal<IParametrizaSoftModuleService, Task<IEnumerable<string>>>(
                        x => x.AtualizarProdutosConsultados(listaProdutosParaAtualizar))
                        .ContinueWith(task =>
                        {
                            if (task.IsFaulted)
                            {
                                HelperException.ShowLastException(task.Exception);
                            }

                            if (task.Result.Any())
                            {
                                var nomeArquivo = SalvarArquivoDeErros(task.Result);

                                DialogoFactory.MostrarDialogoConfirma(string.Format("Ocorreram erros durante o processo. \r\nVerifique o arquivo {0} na área de trabalho", nomeArquivo));
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(resumo))
                                {
                                    resumo += Environment.NewLine;
                                }

                                // Picks the singular or plural message by count: 1 gives "1
                                // produto foi atualizado", and 4 gives "4 produtos foram
                                // atualizados".
                                resumo = listaProdutosParaAtualizar.Count() == 1 ? "1 produto foi atualizado" : string.Format("{0} produtos foram atualizados", listaProdutosParaAtualizar.Count());
                            }

                            _processouConsultaSemCodigoBarras = true;
                        });

                    }
                    catch (Exception e)
                    {
                        HelperException.ShowLastException(e);
                    }

                    finally
                    {
                        LoaderProcessoService.EsconderLoader();
                    }
                }

                // Products whose lookup is blocked are not sent; they are only counted in the
                // summary.
                var listaProdutosBloquedos = _selecionadosSemCodigoBarrasViewModel.ObterProdutosConsultaProibida();

                if (listaProdutosBloquedos.Any())
                {
                    if (!string.IsNullOrEmpty(resumo))
                    {
                        resumo += Environment.NewLine;
                    }

                    resumo += listaProdutosBloquedos.Count() == 1 ? "1 produto foi aguarda correção" : string.Format("{0} produtos aguardam correção", listaProdutosBloquedos.Count());
                }

                // The no-barcode tab is deactivated after processing, even when nothing was
                // updatable.
                _selecionadosSemCodigoBarrasAbaViewModel.Desativar();

                // Products sent for analysis get their own tab, which is the only tab PodeImprimir
                // accepts.
                var produtosParaEnviarParaAnalisar = _selecionadosSemCodigoBarrasViewModel.ObterProdutosEnviadosParaAnalise();

                if (produtosParaEnviarParaAnalisar.Any())
                {
                    if (!string.IsNullOrEmpty(resumo))
                    {
                        resumo += Environment.NewLine;
                    }

                    resumo += produtosParaEnviarParaAnalisar.Count() == 1 ? "1 produto foi enviado para análise" : string.Format("{0} produtos foram enviados para análise", produtosParaEnviarParaAnalisar.Count());

                    _enviadosParaAnaliseViewModel = new EnviadosParaAnaliseViewModel(produtosParaEnviarParaAnalisar);
                    _enviadosParaAnaliseAbaViewModel = new EnviadosParaAnaliseAbaViewModel(_enviadosParaAnaliseViewModel);
                    AdicionarAba(_enviadosParaAnaliseAbaViewModel);
                    PosicionarNaUltimaAba();
                }

                // The summary dialog appears only if at least one line was added.
                if (!string.IsNullOrEmpty(resumo))
                {
                    DialogoFactory.MostrarDialogoConfirma(resumo);
                }
            }
            else if (ViewModelAbaSelecionada.Is<ConsultaProdutoPendenteViewModel>())
            {
                // The pending tab sends only the products its view model reports as updatable;
                // with none, the user is told the correction is not available yet.
                var listaProdutosParaAtualizar = _consultaProdutoPendenteViewModel.ObterProdutosPodeAtualizar();

                if (listaProdutosParaAtualizar.Any())
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.MostrarLoader("Processando...");
                    });

                    var serviceService = DadosSistema.GetService();

                    try
                    {
                        await serviceService.Canal<IParametrizaSoftModuleService, Task<IEnumerable<string>>>(
                        x => x.AtualizarProdutosConsultados(listaProdutosParaAtualizar))
                        .ContinueWith(task =>
                        {
                            if (task.IsFaulted)
                            {
                                HelperException.ShowLastException(task.Exception);
                            }

                            if (task.Result.Any())
                            {
                                var nomeArquivo = SalvarArquivoDeErros(task.Result);

                                DialogoFactory.MostrarDialogoConfirma(string.Format("Ocorreram erros durante o processo. \r\nVerifique o arquivo {0} na área de trabalho", nomeArquivo));
                            }
                            else
                            {
                                DialogoFactory.MostrarDialogoConfirma("Os produtos que estavam pendentes foram atualizados");
                            }
                        });
                    }
                    catch (Exception e)
                    {
                        HelperException.ShowLastException(e);
                    }
                    finally
                    {
                        LoaderProcessoService.EsconderLoader();
                    }
                }
                else
                {
                    DialogoFactory.MostrarDialogoConfirma("A correção dos produtos pendentes ainda não foi disponibilizada");
                }
            }
        }

        /// <summary>
        /// Writes the error messages to a text file on the user's desktop. The name includes the
        /// current date in the American format, and it is returned so the dialog can show it.
        /// </summary>
        private string SalvarArquivoDeErros(IEnumerable<string> listaErros)
        {
            var nomeArquivo = string.Format("ListaErrosConsultaProduto_{0}.txt", HelperDate.FormatarData(DateTime.Now, FormatoData.DataPadraoAmericano));

            TxtFile.Criar()
                .ComConteudo(listaErros)
                .ComNomeArquivo(nomeArquivo)
                .ComDiretorioArquivo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
                .Build()
                .Gerar();

            return nomeArquivo;
        }

        public bool PodeImprimir(object obj)
        {
            // Printing is available only while the sent-for-analysis tab is selected.
            return ViewModelAbaSelecionada.Is<EnviadosParaAnaliseViewModel>();
        }

        public void Imprimir(object obj, IImpressaoRelatorioService impressaoRelatorioService)
        {
            // Prints the analysis view model's grid. obj is cast with as, so anything that is not
            // a FrameworkElement arrives as null.
            impressaoRelatorioService.ImprimirRelatorioComGridControl(
                _enviadosParaAnaliseViewModel, obj as FrameworkElement);
        }
    }
}
