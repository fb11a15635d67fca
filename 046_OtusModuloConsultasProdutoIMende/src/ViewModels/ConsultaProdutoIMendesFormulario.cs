/*
 * Drives a tabbed form that loads company products from a service and lets the user work with them
 * against the IMendes API: history and changed-product lookups, a selection and fiscal-rule step,
 * a batched update of product taxation, and a simulation whose PDF report is saved and opened.
 * Each public Pode* method is the guard for the action method of the same name, and most check
 * which tab's view model is selected. The fiscal-rule step must run before processing, and two
 * boolean flags carry that order between calls until Voltar clears them. Service calls run as
 * tasks, and UI work inside their continuations goes through ThreadPrincipal.
 */
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.IMendes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.Simulador;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Diagnostics;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.StatusCliente;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.Simulador;
using HelperException = MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class ConsultaProdutoIMendesFormulario : Formulario
    {
        private readonly IWService _service;
        private readonly ApiIMendesService _apiIMendesService;
        private SelecaoProdutoIMendesViewModel _selecaoProdutoIMendesViewModel;
        private SelecaoProdutoIMendesAbaViewModel _selecaoProdutoIMendesAbaViewModel;
        private SimulacaoViewModel _simulacaoViewModel;
        private SimulacaoAbaViewModel _simulacaoAbaViewModel;
        /// <summary>
        /// Set to true after ProcessarProdutos runs all batches, even when some items return
        /// errors. While true it blocks another run. Only Voltar sets it back to false.
        /// </summary>
        private bool _processouConsultaComCodigoBarras;
        private SelecionadosViewModel _selecionadosViewModel;
        private SelecionadosAbaViewModel _selecionadosAbaViewModel;
        /// <summary>
        /// Set to true once ConsultarRegrasFiscaisProdutos succeeds. It turns on processing and
        /// printing and blocks a repeat lookup. Voltar and TransferirProdutosAlteradosParaConsulta
        /// set it back to false.
        /// </summary>
        private bool _terminouConsultaComCodigoBarras;
        private ConsultarHistoricoAcessoAbaViewModel _consultarHistoricoAcessoAbaViewModel;
        private ConsultarHistoricoAcessoViewModel _consultarHistoricoAcessoViewModel;
        private ConsultarProdutosAlteradosAbaViewModel _consultarProdutosAlteradosAbaViewModel;
        private ConsultarProdutosAlteradosViewModel _consultarProdutosAlteradosViewModel;
        /// <summary>
        /// Holds the full product list loaded by ObterProdutos.
        /// TransferirProdutosAlteradosParaConsulta later matches changed codes against it, so it
        /// stays empty until that load has finished.
        /// </summary>
        private List<ConsultaProdutoIMendesDto> _produtos = new List<ConsultaProdutoIMendesDto>();
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        /// <summary>
        /// The two fixed tabs are created before the product load is started, so they come ahead of
        /// the selection tab that ObterProdutos adds later. The form then moves to the first tab.
        /// </summary>
        public ConsultaProdutoIMendesFormulario(IWService service, ApiIMendesService apiIMendesService, IImpressaoRelatorioService impressaoRelatorioService)
        {
            _service = service;
            _apiIMendesService = apiIMendesService;
            _impressaoRelatorioService = impressaoRelatorioService;

            CriarAbaConsultarHistoricoAcesso();
            CriarAbaProdutosAlterados();
            ThreadPrincipal.Executar(ObterProdutos);
            PosicionarNaPrimeiraAba();
        }

        private void CriarAbaConsultarHistoricoAcesso()
        {
            // Returns early if a tab with this view model type already exists, so calling it again
            // adds no second history tab.
            if (Abas.Any(x => x.ViewModel.Is<ConsultarHistoricoAcessoViewModel>()))
                return;

            _consultarHistoricoAcessoViewModel = new ConsultarHistoricoAcessoViewModel(_apiIMendesService);
            _consultarHistoricoAcessoAbaViewModel = new ConsultarHistoricoAcessoAbaViewModel(_consultarHistoricoAcessoViewModel);
            AdicionarAba(_consultarHistoricoAcessoAbaViewModel);
        }

        private void CriarAbaProdutosAlterados()
        {
            // Uses the same type check as the history tab, so at most one changed-products tab is
            // added by this method.
            if (Abas.Any(x => x.ViewModel.Is<ConsultarProdutosAlteradosViewModel>()))
                return;

            _consultarProdutosAlteradosViewModel = new ConsultarProdutosAlteradosViewModel(_apiIMendesService);
            _consultarProdutosAlteradosAbaViewModel = new ConsultarProdutosAlteradosAbaViewModel(_consultarProdutosAlteradosViewModel);
            AdicionarAba(_consultarProdutosAlteradosAbaViewModel);
        }

        private void ObterProdutos()
        {
            // The service call returns a task, and its continuation does not run on the UI thread.
            // Because of that, the loader, the tab creation and hiding the loader all go through
            // ThreadPrincipal.
            ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Obtendo produtos..."); });
            _service.Canal<IProdutoServicoModuleService, Task<IEnumerable<ConsultaProdutoIMendesDto>>>(service => service.ObterConsultasProdutoIMendes()).ContinueWith(task =>
            {
                // A null result becomes an empty list, so the emptiness check below covers both
                // null and no rows.
                _produtos = task.Result.ToListEmptyWhenNull();

                if (!_produtos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum produto localizado para consulta");
                }
                else
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        ProjetarAbaProdutos(_produtos);
                    });
                }

                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            });
        }

        private void ProjetarAbaProdutos(IEnumerable<ConsultaProdutoIMendesDto> produtos)
        {
            // Builds the selection view model from the loaded products and wraps it in the tab
            // that Avancar, Voltar and the transfer method later turn off and on.
            _selecaoProdutoIMendesViewModel = new SelecaoProdutoIMendesViewModel(produtos);
            _selecaoProdutoIMendesAbaViewModel = new SelecaoProdutoIMendesAbaViewModel(_selecaoProdutoIMendesViewModel);

            AdicionarProjetarAbas(_selecaoProdutoIMendesAbaViewModel);
        }

        public bool PodeGerarSimulacao()
        {
            // Simulation generation is offered only while the access-history tab is selected.
            return ViewModelAbaSelecionada.Is<ConsultarHistoricoAcessoViewModel>();
        }

        public async Task GerarSimulacao()
        {
            ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Gerando simulação..."); });

            // The continuation hides the loader as its first step. That way the loader goes away
            // on a fault, on an empty result and on success alike.
            await _service.Canal<IProdutoServicoModuleService, Task<IEnumerable<ConsultaProdutoIMendesDto>>>(service => service.ObterProdutosSimulacaoIMendes())
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception, "");
                        return;
                    }

                    var produtosParaSimulacao = task.Result.ToListEmptyWhenNull();
                    if (!produtosParaSimulacao.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma("Nenhum produto com código de barras (EAN) localizado para simulação");
                        return;
                    }
                    ThreadPrincipal.Executar(() =>
                    {
                        // Any earlier simulation tab is removed before the new one is built. Each
                        // generation therefore leaves a single simulation tab, placed last and
                        // selected.
                        if (_simulacaoAbaViewModel.IsNotNull() && Abas.Contains(_simulacaoAbaViewModel))
                        {
                            RemoverAba(_simulacaoAbaViewModel);
                        }

                        _simulacaoViewModel = new SimulacaoViewModel(produtosParaSimulacao);
                        _simulacaoAbaViewModel = new SimulacaoAbaViewModel(_simulacaoViewModel);

                        AdicionarAba(_simulacaoAbaViewModel);
                        PosicionarNaUltimaAba();
                    });
                });
        }

        public bool PodeProcessarSimulacao(object obj)
        {
            return obj != null && ViewModelAbaSelecionada.Is<SimulacaoViewModel>();
        }

        public async Task ProcessarSimulacao(object obj)
        {
            try
            {
                // The view model turns the command parameter into a query object. It carries the
                // chosen products, the e-mail, the tax-substitution flag and the own-manufacture
                // flag used below.
                var consultaIMendes = _simulacaoViewModel.RetornarItensSelecionados(obj);
                
                var selecionados = consultaIMendes.Produtos.ToListEmptyWhenNull();
                if (!selecionados.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Selecione ao menos um produto para simular.");
                    return;
                }

                if (consultaIMendes.Email.IsNullOrEmpty())
                {
                    DialogoFactory.MostrarDialogoConfirma("O endereço de e-mail para receber o laudo da simulação deve ser informado.");
                    // The flag is flipped rather than set to true, so its value changes on every
                    // failed attempt, even when it was already true.
                    _simulacaoViewModel.FocoNoEmail = !_simulacaoViewModel.FocoNoEmail;
                    return;
                }  

                // This is a synchronous call that returns the logged-in company's person record.
                // Its CpfCnpj is used both for the status query and for the request's emit block.
                var emitente = _service.Canal<IPessoaModuleService, MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>(service =>
                    service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
                var cpfCnpj = emitente.CpfCnpj;


                var statusCliente = await _apiIMendesService.GetAsync<StatusCliente>(IMendesGetStatusCliente.Criar().ComCnpj(cpfCnpj));
               
                // Going on depends on the status message containing the "CNPJ not found" text. Any
                // other message throws, and the catch below shows it, so companies already in the
                // IMendes base stop here.
                if (!statusCliente.mensagem.Contains("CNPJ não encontrado na base de dados"))
                {
                    throw new Exception("Esta funcionalidade é destinada exclusivamente a empresas que ainda não possuem cadastro na base IMendes. Clientes ativos devem utilizar a integração padrão.");
                }

                ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Gerando simulação..."); });


                var tributacoes = new List<ProdutoSimulacaoTributacaoDto>();

                // The continuation fills tributacoes before this await returns, so the loop below
                // sees the data. A fault is rethrown as a plain exception with the innermost
                // message, which faults the awaited task and lands in the catch block.
                await  _service.Canal<IProdutoServicoModuleService, Task<IEnumerable<ProdutoSimulacaoTributacaoDto>>>(service => service.ObterProdutosSimulacaoTributacao(
                                            selecionados.Select(x => x.IdProdutoEmpresa)))
                                                .ContinueWith(task =>
                                                {
                                                    if (task.IsFaulted)
                                                    {
                                                        throw new Exception(MelriRa.Infrastructure.Crosscutting.Helper.HelperException.GetLastException(task.Exception).Message);
                                                    }

                                                    tributacoes = task.Result.ToListEmptyWhenNull();
                                                });


                // The same "S"/"N" value goes into both the emit block and the profile, so the two
                // always agree.
                var substICMS = consultaIMendes.SubstituicaoTributaria ? "S" : "N";

                // The profile UF and the emit UF both fall back to "SC" when the company address
                // has no municipality or state.
                var request = new SimuladorRequest
                {
                    emit = MontarEmitSimulacao(emitente, cpfCnpj, substICMS),
                    perfil = new PerfilSimulador
                    {
                        uf = new List<string> { emitente.EnderecoPrincipal?.Municipio?.UF?.Sigla ?? "SC" },
                        substICMS = substICMS,
                        fabricacaoPropria = consultaIMendes.FabricacaoPropria,
                    },
                }; 
               
                // The check depends on MontarEmitSimulacao. crt is 3 only when the regime code is
                // 3, and regimeTrib is "LR" only for LucroReal or LucroPresumido. So regime code 3
                // with no range code set gives 3 and "SN", shows this message and sends nothing.
                if (request.emit.crt == 3 && request.emit.regimeTrib != "LR")
                {
                    DialogoFactory.MostrarDialogoConfirma("A empresa está cadastrada no Regime Normal, porém o \"Código da Faixa\" na configuração IMendes não está definido como Lucro Real ou Lucro Presumido. Ajuste o Código da Faixa no cadastro do emitente antes de gerar a simulação.");
                    return;
                }

                // Each selected product is matched to its taxation row by IdProdutoEmpresa.
                // Products with no row, or with an empty barcode, are skipped without any message.
                foreach (var selecionado in selecionados)
                {
                    var item = tributacoes.FirstOrDefault(x => x.IdProdutoEmpresa.Equals(selecionado.IdProdutoEmpresa));

                    if (item.IsNull() || item.CodigoBarras.IsNullOrEmpty())
                        continue;

                    // The stock and sold quantities are cast to int, which drops any fraction: 2.7
                    // becomes 2. The barcode is sent as the product code, with codInterno set to
                    // "N".
                    request.produtos.Add(new ProdutoSimulador
                    {
                        codigo = item.CodigoBarras,
                        codInterno = "N",
                        descricao = item.Descricao,
                        ncm = item.Ncm,
                        simulacao = new Simulacao
                        {
                            qtdeEstoque = (int)item.QuantidadeEstoque,
                            qtdeVenda = (int)selecionado.QuantidadeVendida,
                            vlrUnitCusto = item.ValorUnitarioCusto,
                            vlrUnitVenda = item.ValorUnitarioVenda,
                            tributacao = new Tributacao
                            {
                                icms = new Icms
                                {
                                    aliqICMS = item.AliquotaIcms,
                                    aliqRedBCICMS = item.AliquotaReducaoBaseCalculoIcms,
                                    cstCsosn = item.CstCsosn
                                },
                                piscofins = new PisCofins
                                {
                                    aliqPIS = item.AliquotaPis,
                                    aliqCOFINS = item.AliquotaCofins,
                                    cstPISCOFINS = item.CstPisCofins
                                },
                                cbsIbs = new CbsIbs
                                {
                                    cstIBSCBS = item.CstIbsCbs,
                                    cClassTrib = item.ClassificacaoTributariaIbsCbs,
                                    aliqCBS = item.AliquotaCbs,
                                    percReducaoAliquotaCBS = item.PercentualReducaoAliquotaCbs,
                                    aliqIBSEstadual = item.AliquotaIbsEstadual,
                                    aliqIBSMunicipal = item.AliquotaIbsMunicipal,
                                    percReducaoAliquotaIBS = item.PercentualReducaoAliquotaIbs
                                }
                            }
                        }
                    });
                }

                // This catches the case where products were selected but every one was skipped
                // above for having no row or no barcode.
                if (!request.produtos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum produto com código de barras (EAN) e tributação foi localizado para a simulação.");
                    return;
                }

                ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Enviando simulação..."); });
                // The simulation is posted together with the e-mail. An empty identifier ends the
                // flow before any waiting or download.
                var idSimulacao = await _apiIMendesService.EnviarSimulacao(request, consultaIMendes.Email);

                if (idSimulacao.IsNullOrEmpty())
                {
                    DialogoFactory.MostrarDialogoConfirma("Não foi possível obter o identificador da simulação.");
                    return;
                }

                ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Aguardando o relatório..."); });
                // The report is downloaded only after this wait completes. The arguments passed
                // here control the wait, and they are kept as they are.
                await _apiIMendesService.AguardarSimulacaoFinalizada(idSimulacao, 60, 5000);

                ThreadPrincipal.Executar(() => { LoaderProcessoService.MostrarLoader("Baixando o relatório..."); });
                var pdf = await _apiIMendesService.BaixarSimulacaoPdf(idSimulacao);

                if (pdf.IsNull() || !pdf.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("O relatório da simulação retornou vazio.");
                    return;
                }

                // The file name holds the current time down to the second (day, month, year, then
                // hour, minute, second), so runs in different seconds write different files on the
                // Desktop.
                var nomeArquivo = $"Simulacao_IMendes_{DateTime.Now:ddMMyyyy_HHmmss}.pdf";
                var caminhoArquivo = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), nomeArquivo);

                File.WriteAllBytes(caminhoArquivo, pdf);
                // The saved path is handed to Process.Start so the downloaded PDF opens right
                // after it is written.
                Process.Start(caminhoArquivo);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "");
            }
            finally
            {
                // This runs on every exit, including the early returns for validation. It hides
                // whatever loader message was last shown.
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Builds the emitter block for the simulator request. The CNPJ is stripped through
        /// RemoveCaracteresAlfanumerico, crt is limited to 3 or 1, and the UF falls back to "SC".
        /// </summary>
        private static EmitSimulador MontarEmitSimulacao(MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto emitente, string cpfCnpj, string substIcms)
        {
            // A missing regime gives the default code 1, so crt becomes 1. The CNAE comes from the
            // IMendes settings when that field is filled, and otherwise from the emitter's own
            // CNAE, with digits only in both cases.
            return new EmitSimulador
            {
                cnpj = cpfCnpj.RemoveCaracteresAlfanumerico(),
                crt = (emitente.Juridica?.Emitente?.RegimeTributario.Codigo ?? 1) == 3 ? 3 : 1,
                regimeTrib = ObterRegimeTributarioSimulacao(emitente.Juridica?.Emitente?.IMendes?.CodigoFaixa),
                uf = emitente.EnderecoPrincipal?.Municipio?.UF?.Sigla ?? "SC",
                substICMS = substIcms,
                cnae = string.IsNullOrEmpty(emitente.Juridica?.Emitente?.IMendes?.Cnae) ? (emitente.Juridica?.Emitente?.Cnae).ApenasNumeros() : (emitente.Juridica?.Emitente?.IMendes?.Cnae).ApenasNumeros(),
            };
        }

        /// <summary>
        /// A null range code, or any value other than the two profit regimes, maps to "SN".
        /// </summary>
        private static string ObterRegimeTributarioSimulacao(CodigoFaixa? codigoFaixa)
        {
            if (codigoFaixa == CodigoFaixa.LucroReal || codigoFaixa == CodigoFaixa.LucroPresumido)
                return "LR";

            return "SN";
        }

        public bool PodeAvancar(object obj)
        {
            // Moving on requires a command parameter, the selection tab to be active and its view
            // model to report itself valid.
            return obj.IsNotNull()
                   && ViewModelAbaSelecionada.Is<SelecaoProdutoIMendesViewModel>()
                   && _selecaoProdutoIMendesViewModel.Valido;
        }

        public void Avancar(object obj)
        {
            // Only an explicit Yes to the backup warning lets the process go on. Any other answer
            // returns with nothing changed.
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! É recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?") != MessageBoxResult.Yes)
                return;

            var produtosSelecionados = _selecaoProdutoIMendesViewModel.RetornarItensSelecionados(obj);

            if (!produtosSelecionados.Produtos.Any())
                return;

            // The selection tab is turned off rather than removed, so Voltar can turn it back on
            // with the same choices.
            _selecaoProdutoIMendesAbaViewModel.Desativar();
            _selecionadosViewModel = new SelecionadosViewModel(produtosSelecionados, _apiIMendesService, _impressaoRelatorioService);
            _selecionadosAbaViewModel = new SelecionadosAbaViewModel(_selecionadosViewModel);

            AdicionarAba(_selecionadosAbaViewModel);
            PosicionarNaUltimaAba();
        }

        public bool PodeConsultarHistorico()
        {
            return ViewModelAbaSelecionada.Is<ConsultarHistoricoAcessoViewModel>();
        }
        public async Task ConsultarHistorico()
        {
            // A fault is shown to the user and not rethrown, so the caller's await always
            // completes normally.
            await _consultarHistoricoAcessoViewModel.Consultar(_service)
                                                    .ContinueWith(task =>
                                                    {
                                                        if (task.IsFaulted)
                                                        {
                                                            HelperException.ShowLastException(task.Exception, "");
                                                        }
                                                    });

        }


        public bool PodeConsultarProdutosAlterados()
        {
            return ViewModelAbaSelecionada.Is<ConsultarProdutosAlteradosViewModel>();
        }
        public async Task ConsultarProdutosAlterados()
        {
            await _consultarProdutosAlteradosViewModel.Consultar(_service)
                                                    .ContinueWith(task =>
                                                    {
                                                        if (task.IsFaulted)
                                                        {
                                                            HelperException.ShowLastException(task.Exception, "");
                                                        }
                                                    });

        }

        public bool PodeConsultarRegrasFiscaisProdutos()
        {
           
            // The fiscal-rule lookup runs once per selection. After it succeeds, the flag stays
            // set until Voltar or a transfer clears it.
            return ViewModelAbaSelecionada.Is<SelecionadosViewModel>() && _selecionadosAbaViewModel.Valido && !_terminouConsultaComCodigoBarras;
        }
        public async Task ConsultarRegrasFiscaisProdutos()
        {

            // The success flag is set only on the path without a fault. A failed lookup can
            // therefore be run again, and it does not unlock processing.
            await _selecionadosViewModel.ConsultarRegrasFiscais(_service)
                                        .ContinueWith(task =>
                                        {
                                            if (task.IsFaulted)
                                            {
                                                HelperException.ShowLastException(task.Exception, "");
                                                return;
                                            }

                                            _terminouConsultaComCodigoBarras = true;
                                            DialogoFactory.MostrarDialogoConfirma("Clique em 'F7 - Processar' para efetivar a correção das tributações dos produtos");
                                        });

        }

        public bool PodeProcessarProdutos()
        {
            // Processing needs the update permission, the selected-products tab, a finished
            // fiscal-rule lookup and no earlier run for this selection.
            return DadosSistema.VerificarPermissao<ConsultaProdutoIMendes, Atualizar>() && ViewModelAbaSelecionada.Is<SelecionadosViewModel>()
                                        && _terminouConsultaComCodigoBarras
                                        && !_processouConsultaComCodigoBarras
                                        && ViewModelAbaSelecionada.IsNot<ConsultarHistoricoAcessoViewModel>();
        }
        public async Task ProcessarProdutos()
        {
            if (!ViewModelAbaSelecionada.Is<SelecionadosViewModel>())
                return;

            // Only the products the view model marks as updatable are sent. The two option flags
            // are read once, so every batch uses the same choice.
            var produtosParaProcessar = _selecionadosViewModel.ObterProdutosPodeAtualizar().ToListEmptyWhenNull();

            var atualizarTributacaoFederalEEstadual = _selecionadosViewModel.AtualizarTributacaoFederalEEstadual;
            var atualizarTributacaoReformaTributaria = _selecionadosViewModel.AtualizarTributacaoReformaTributaria;

            // At least one of the two update options must be checked. This check comes before the
            // empty-list check, so it takes priority when both conditions fail.
            if (!atualizarTributacaoFederalEEstadual && !atualizarTributacaoReformaTributaria)
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione pelo menos uma das opções 'Atualizar tributação Federal e Estadual' e/ou 'Atualizar tributação Reforma tributária (IBS/CBS/IS)'");

                return;
            }

            if (!produtosParaProcessar.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum item com tributação para processar");
                return;
            }

            try
            {
                // The list is split by SplitList with 1000. Each batch is sent in its own service
                // call, and each call is awaited, so batches go one after another.
                var lista = produtosParaProcessar.SplitList(1000);
                var listaErros = new List<string>();
                var total = produtosParaProcessar.Count;
                var processados = 0;

                foreach (var lote in lista)
                {
                    // The percentage is worked out before the batch is counted, so it shows the
                    // work already done. With batches of 1000, 1000 and 500 out of 2500, it shows
                    // 0%, 40% and then 80%.
                    var percentual = (int)Math.Round((double)processados / total * 100);

                    ThreadPrincipal.Executar(() =>
                    {
                        LoaderProcessoService.MostrarLoader($"Processando alterações nos cadastros... {percentual}% concluído");
                    });

                    processados += lote.Count;

                    await _service
                        .Canal<IIMendesModuleService, Task<IEnumerable<string>>>(x => x.AtualizarProdutosConsultados(lote, atualizarTributacaoFederalEEstadual, atualizarTributacaoReformaTributaria))
                        .ContinueWith(task =>
                        {
                            // A fault in any batch throws. That stops the remaining batches, skips
                            // the processed flag and goes to the catch block, so the user can run
                            // it again.
                            if (task.IsFaulted)
                                throw new Exception(MelriRa.Infrastructure.Crosscutting.Helper.HelperException.GetLastException(task.Exception).Message);
                            // Each batch returns a list of error texts, and they are gathered here
                            // for one combined report after all batches finish.
                            listaErros.AddRange(task.Result);


                        });
                }

                if (listaErros.Any())
                {
                    // The error file goes to the Desktop, and only its name, not the full path, is
                    // shown in the message.
                    var narquivoDeErros = SalvarArquivoDeErros(listaErros);
                    DialogoFactory.MostrarDialogoConfirma(string.Format("Ocorreram erros durante o processo. \r\nVerifique o arquivo {0} na área de trabalho", narquivoDeErros));
                }
                else
                {
                    DialogoFactory.MostrarDialogoConfirma("Os produtos foram atualizados");
                }

                // This point is reached only when every batch call finished without a fault.
                // Reported item errors still count as a completed run.
                _processouConsultaComCodigoBarras = true;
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

        public bool PodeImprimirProdutosConsultados(object obj)
        {
            // Printing needs the fiscal-rule lookup to have finished on the selected-products tab.
            // It does not depend on whether processing has run.
            return ViewModelAbaSelecionada.Is<SelecionadosViewModel>() && _terminouConsultaComCodigoBarras;
        }
        public void ImprimirProdutosConsultados(object obj)
        {
            if (ViewModelAbaSelecionada.Is<SelecionadosViewModel>())
            {
                _selecionadosViewModel.Imprimir(obj);
            }
        }

        public bool PodeVoltar()
        {
            return ViewModelAbaSelecionada.Is<SelecionadosViewModel>();
        }

        public void Voltar()
        {
            // Turns the selection tab back on and removes the selected-products tab. Both flags
            // are then cleared, so the next selection must go through the lookup and processing
            // again.
            _selecaoProdutoIMendesAbaViewModel.Ativar();

            if (Abas.Contains(_selecionadosAbaViewModel))
            {
                RemoverAba(_selecionadosAbaViewModel);
            }

            _terminouConsultaComCodigoBarras = false;
            _processouConsultaComCodigoBarras = false;
        }

        private string SalvarArquivoDeErros(IEnumerable<string> listaErros)
        {
            // The file name includes the current date and time formatted by HelperDate, so each
            // error report gets its own name.
            var nomeArquivo = string.Format("ListaErrosConsultaProduto_{0}.txt", HelperDate.FormatarData(DateTime.Now, FormatoData.Completa));

            TxtFile.Criar()
                .ComConteudo(listaErros)
                .ComNomeArquivo(nomeArquivo)
                .ComDiretorioArquivo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
                .Build()
                .Gerar();

            return nomeArquivo;
        }

        public bool PodeTransferirProdutosAlteradosParaConsulta()
        {
            // The null-conditional chain gives null when the view model, its data or the product
            // list is missing. Comparing with true turns all of those cases into false.
            return ViewModelAbaSelecionada.Is<ConsultarProdutosAlteradosViewModel>()
                   && _consultarProdutosAlteradosViewModel?.Alterado?.produto?.Any() == true;
        }

        public void TransferirProdutosAlteradosParaConsulta()
        {
            var produtos = new List<ConsultaProdutoIMendesDto>();

            // Grouping by code means each returned code is looked up only once, even when the
            // changed-products result lists it several times.
            var ProdutosAgrupadosPorCodigo = _consultarProdutosAlteradosViewModel.Alterado.produto
               .GroupBy(x => x.codigo)
               .ToListEmptyWhenNull();

            foreach (var codigo in ProdutosAgrupadosPorCodigo)
            {
                // Barcodes are compared after keeping only digits and left-padding to 14 with '0'.
                // For example, "123" becomes "00000000000123" before it is compared with the group
                // key.
                var item = _produtos.FirstOrDefault(x => x.CodigoBarras.ApenasNumeros()
                                                                      .PreencherComCaractereEsquerda(14, '0')
                                                                      .Equals(codigo.Key));
                if (item.IsNull())
                {
                    // When no barcode matches, the key is compared with the internal code without
                    // regard to case, using ToUpperInvariant on both sides.
                    item = _produtos.FirstOrDefault(x => x.CodigoInterno.ToUpperInvariant().Equals(codigo.Key.ToUpperInvariant()));
                }

                if (item.IsNotNull())
                {
                    produtos.Add(item);
                }
            }

            if (!produtos.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum produto localizado para consulta");
                return;
            }

            // The selection tab is turned off and any earlier selected-products tab is removed, so
            // the new tab built below is the only one with the transferred products.
            if (Abas.Contains(_selecaoProdutoIMendesAbaViewModel))
            {
                _selecaoProdutoIMendesAbaViewModel.Desativar();
            }

            if (Abas.Contains(_selecionadosAbaViewModel))
            {
                RemoverAba(_selecionadosAbaViewModel);
            }

            var empresa = DadosSistema.GetService().Canal<IPessoaModuleService, MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>(service =>
                    service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

            // The query settings come from the logged-in company's IMendes configuration, not from
            // the selection tab. The matched products become the product list.
            var consultaIMendesDto = new ConsultaIMendesDto
            {
                FinalidadeMercadoria = empresa.Juridica.Emitente.IMendes.FinalidadeMercadoria,
                ProduzidaZonaFrancaManaus = empresa.Juridica.Emitente.IMendes.ProduzidaZonaFrancaManaus,
                Cnae = empresa.Juridica.Emitente.IMendes.Cnae,
                Produtos = produtos,
                SanearProdutosSemCodigoBarras = empresa.Juridica.Emitente.IMendes.SanearProdutosSemCodigoBarras
            };

            _selecionadosViewModel = new SelecionadosViewModel(consultaIMendesDto, _apiIMendesService, _impressaoRelatorioService);
            _selecionadosAbaViewModel = new SelecionadosAbaViewModel(_selecionadosViewModel);

            AdicionarAba(_selecionadosAbaViewModel);
            PosicionarNaUltimaAba();

            // The lookup flag is cleared so the transferred set must go through
            // ConsultarRegrasFiscaisProdutos before it can be processed.
            _terminouConsultaComCodigoBarras = false;
        }
    }
}
