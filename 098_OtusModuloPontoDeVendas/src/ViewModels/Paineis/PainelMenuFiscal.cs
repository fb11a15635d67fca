/*
 * Builds the point-of-sale fiscal menu as a list of ItemMenu entries. Each entry pairs a caption
 * and icon with an action that prints a report on the fiscal printer, writes an electronic file,
 * or opens another panel through the Seletor. Printer options pass through VerificarEmissor, which
 * requires the auxiliary file, and then through ExecutarFuncao or GerarArquivo. Those two run the
 * work on a background task and come back to the UI thread to hide the loader, show any error and
 * step back. Options that depend on the server first check connectivity with Service.OnlineMsg.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Contracts.Aggregates.CadastrosAgg.Empresas.Empresas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.Report.Dto;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.PontoDeVendas.Constantes;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services.Query;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Derived menus reuse the protected helpers, and can change the options, the caption of the
    /// PAF-ECF registers entry and its action by overriding AdicionarOpcoes,
    /// TituloOpcaoArquivoRegistrosPaf and GerarArquivoRegistrosPaf.
    /// </summary>
    public class PainelMenuFiscal : PainelListaBase<PainelMenuFiscal, ItemMenu>, IAtalhos, IItemMenuRibbon,ITitulo
    {
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly ISessaoService _sessaoService;
        protected readonly IArquivoAuxiliarService ArquivoAuxiliarService;
        protected readonly IEcfService EcfService;
        protected readonly IEventPublisher EventPublisher;
        protected readonly IEnvioPafEcfService EnvioPafEcfService;
        protected readonly IWService Service;
        /// <summary>
        /// Set while ExecutarFuncao or ImprimirRelatorioMesasContasAbertas is working and cleared
        /// in their continuations; EnterMethod ignores Enter while it is true, so a second printer
        /// job cannot be started on top of the first.
        /// </summary>
        protected bool ExecutandoAcao = false;

        public PainelMenuFiscal()
        {
        }

        public PainelMenuFiscal(IEcfService ecfService,IEventPublisher eventPublisher,IArquivoAuxiliarService arquivoAuxiliarService,ISessaoService sessaoService,IEnvioPafEcfService envioPafEcfService,IProdutoServicoRepositoryRead produtoServicoRepositoryRead,IWService service,Seletor<IPainel> seletor) : base(seletor)
        {
            _sessaoService = sessaoService;
            ArquivoAuxiliarService = arquivoAuxiliarService;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            EcfService = ecfService;
            EventPublisher = eventPublisher;
            EnvioPafEcfService = envioPafEcfService;
            Service = service;
            // Called from the constructor, so an override of AdicionarOpcoes runs before the
            // derived class's constructor body and can rely only on the fields assigned above.
            AdicionarOpcoes();
        }

        /// <summary>
        /// The order matters: each helper's default position equals its place in this sequence, so
        /// every call inserts at the current end of the list. LX lands at 0, LMF at 1, and so on up
        /// to Requisições Externas at 13, with the optional transmission at 14.
        /// </summary>
        protected virtual void AdicionarOpcoes()
        {
            AdicionarOpcaoLeituraX();
            AdicionarOpcaoLmf();
            AdicionarOpcaoArqMf();
            AdicionarOpcaoArqMfd();
            AdicionarOpcaoIdentificacaoPafEcf();
            AdicionarOpcaoArqIndicesTecnicosProducao();
            AdicionarOpcaoArqRegistrosPafEcf();
            AdicionarOpcaoParametrosConfiguracao();
            AdicionarOpcaoArqAc1704();
            AdicionarOpcaoArqEspelhoMfd();
            AdicionarOpcaoArqVendasCpfCnpj();
            AdicionarOpcaoEnvioReducaoZ();
            AdicionarOpcaoEnvioEstoque();
            AdicionarOpcaoArqRequisicoesExternas();
            AdicionarOpcaoTransmitirArquivosRequisitoXXVI();
        }

        private void AdicionarOpcaoTransmitirArquivosRequisitoXXVI()
        {
            // The transmission entry is added only when the state of the logged-in company
            // requires it; when it is skipped the list ends at index 13.
            if(DadosSistema.UFEmpresaLogada.DeveTransmitirArquivoRegistrosPafEcfRequisitoLXI())
                Lista.Inserir(14,ItemMenu.Criar().ComIcone(new BancoDeDados()).ComDescricao("Transmitir arquivos Requisito XXVI").ComDescricaoDetalhada("Transmitir arquivos do Requisito XXVI do estabelecimento").ComAcao(TransmitirArquivosRequisitoXXVI).Build());
        }

        /// <summary>
        /// Protected and parameterised by position so a derived menu can place this entry elsewhere
        /// in its own ordering.
        /// </summary>
        protected void AdicionarOpcaoArqRequisicoesExternas(int posicao = 13)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new BancoDeDados()).ComDescricao("Requisições Externas Registradas").ComDescricaoDetalhada("Gerar arquivo eletrônico das requisições externas").ComAcao(GerarArquivoRequisicoesExternasRegistradas).Build());
        }

        private void AdicionarOpcaoEnvioEstoque(int posicao = 12)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new BancoDeDados()).ComDescricao("Envio ao FISCO-ESTOQUE").ComDescricaoDetalhada("Enviar arquivo com informações do estoque mensal do estabelecimento").ComAcao(EnviarEstoque).Build());
        }

        private void AdicionarOpcaoEnvioReducaoZ(int posicao = 11)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new BancoDeDados()).ComDescricao("Envio ao FISCO-REDUÇÃO Z").ComDescricaoDetalhada("Enviar arquivo com informações da redução Z do programa aplicativo fiscal").ComAcao(EnviarReducaoZ).Build());
        }

        protected void AdicionarOpcaoArqVendasCpfCnpj(int posicao = 10)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new BancoDeDados()).ComDescricao("Vendas identificadas pelo CPF/CNPJ").ComDescricaoDetalhada("Gerar arquivo eletrônico das vendas identificadas pelo CPF/CNPJ").ComAcao(GerarArquivoVendasIdentificadasPeloCpfCnpj).Build());
        }

        private void AdicionarOpcaoArqEspelhoMfd(int posicao = 9)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("Espelho MFD").ComDescricaoDetalhada("Gerar arquivo eletrônico da memória de fita detalhe").ComAcao(delegate
            {
                // Opens the MFD mirror panel only after the auxiliary file check passes; the panel
                // itself does the generation.
                VerificarEmissor(() => Seletor.Selecionar<PainelEspelhoMemoriaFitaDetalhe>());
            }).Build());
        }

        private void AdicionarOpcaoArqAc1704(int posicao = 8)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("Arq. AC 17/04").ComDescricaoDetalhada("Gerar arquivo conforme estabelecido no Ato COTEPE/ICMS 17/04").ComAcao(delegate
            {
                VerificarEmissor(() => Seletor.Selecionar<PainelArquivoAtoCotepe1704>());
            }).Build());
        }

        private void AdicionarOpcaoParametrosConfiguracao(int posicao = 7)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("Parâmetros de configuração").ComDescricaoDetalhada("Imprimir configuração do programa aplicativo fiscal").ComAcao(delegate
            {
                VerificarEmissor(ParametrosDeConfiguracao);
            }).Build());
        }

        /// <summary>
        /// Virtual so a derived menu can show a different caption for the same registers option.
        /// </summary>
        public virtual string TituloOpcaoArquivoRegistrosPaf => "Registros do PAF-ECF";
        
        protected void AdicionarOpcaoArqRegistrosPafEcf(int posicao = 6)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new BancoDeDados()).ComDescricao(TituloOpcaoArquivoRegistrosPaf).ComDescricaoDetalhada("Gerar arquivo de registros do programa aplicativo fiscal").ComAcao(GerarArquivoRegistrosPaf).Build());
        }

        private void AdicionarOpcaoArqIndicesTecnicosProducao(int posicao = 5)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new BancoDeDados()).ComDescricao("Tab. índice técnico de produção").ComDescricaoDetalhada("Gerar arquivo da tabela de índice técnico de produção").ComAcao(GerarTabelaIndiceTecnicoProducao).Build());
        }

        private void AdicionarOpcaoIdentificacaoPafEcf(int posicao = 4)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("Identificação do PAF-ECF").ComDescricaoDetalhada("Imprimir identificação do programa aplicativo fiscal").ComAcao(delegate
            {
                VerificarEmissor(IdentificacaoDoPafEcf);
            }).Build());
        }

        private void AdicionarOpcaoArqMfd(int posicao = 3)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("Arq. MFD").ComDescricaoDetalhada("Gerar arquivo da memória fita detalhe").ComAcao(delegate
            {
                VerificarEmissor(GerarArquivoMemoriaFitaDetalhe);
            }).Build());
        }

        private void AdicionarOpcaoArqMf(int posicao = 2)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("Arq. MF").ComDescricaoDetalhada("Gerar arquivo da memória fiscal").ComAcao(delegate
            {
                VerificarEmissor(GerarArquivoMemoriaFiscal);
            }).Build());
        }

        private void AdicionarOpcaoLmf(int posicao = 1)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("LMF").ComDescricaoDetalhada("Imprimir leitura da memória fiscal").ComAcao(delegate
            {
                VerificarEmissor(() => Seletor.Selecionar<PainelLeituraMemoriaFiscal>());
            }).Build());
        }

        private void AdicionarOpcaoLeituraX(int posicao = 0)
        {
            Lista.Inserir(posicao,ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao("LX").ComDescricaoDetalhada("Imprimir leitura X").ComAcao(delegate
            {
                // Leitura X is the one printer option that skips VerificarEmissor and goes
                // straight to ExecutarFuncao, which still refuses to run when the printer is not
                // ready.
                ExecutarFuncao("Emitindo leitura X", EcfService.EmitirLeituraX);
            }).Build());
        }

        protected void AdicionarOpcaoMesasAbertas()
        {
            // Appended with Adicionar rather than inserted, so it always goes after whatever
            // entries already exist. The caption is built from DadosSistema.TipoRestaurante plus
            // "s".
            Lista.Adicionar(ItemMenu.Criar().ComIcone(new Impressora()).ComDescricao($"{DadosSistema.TipoRestaurante}s abertas").ComDescricaoDetalhada($"Imprimir {DadosSistema.TipoRestaurante}s abertas").ComAcao(delegate
            {
                VerificarEmissor(ImprimirRelatorioMesasContasAbertas);
            }).Build());
        }

        protected void ImprimirRelatorioMesasContasAbertas()
        {
            LoaderProcessoService.MostrarLoader($"Emitindo {DadosSistema.TipoRestaurante}s abertas");
            // Raising the flag before the task starts blocks EnterMethod from firing another
            // option while the report is produced.
            ExecutandoAcao = true;
            Task.Factory.StartNew(async () =>
            {
                EcfService.AguardarEcfCarregado();
                try
                {
                    // Fetches the open tables or accounts from the restaurant service through
                    // Service.Canal, then hands the result to the printer. Failures in either step
                    // are reported by HelperException inside the task rather than through the
                    // continuation.
                    var mesas = await Service.Canal<IRestauranteModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.Restaurantes.MesaContaAbertaDto>>>((service) => service.ObterMesasContasAbertas());
                    EcfService.ImprimirRelatorioGerencialMesasContasAbertas(mesas);
                }
                catch (Exception exception)
                {
                    HelperException.ShowLastException(exception);
                }
            }).ContinueWith((task) =>
            {
                // Runs on the UI synchronization context captured at call time. It hides the
                // loader, clears the flag, and either shows the inner exception message of the
                // faulted task or steps back from the menu.
                LoaderProcessoService.EsconderLoader();
                ExecutandoAcao = false;
                if (task.IsFaulted)
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message);
                else
                    Seletor.Voltar();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Wraps the action in UpdateViewBindableBase.Tratar. When the auxiliary file is missing,
        /// the exception is raised before the action is called, so no printer work or panel change
        /// happens.
        /// </summary>
        protected void VerificarEmissor(Action action)
        {
            UpdateViewBindableBase.Tratar(delegate
            {
                if (!ArquivoAuxiliarService.ArquivoExiste())
                    throw new Exception("Arquivo auxiliar não encontrado!");
                action();
            });
        }

        private void GerarArquivoVendasIdentificadasPeloCpfCnpj()
        {
            // When OnlineMsg returns false the option stops here and no panel is opened; the same
            // guard protects every server-dependent option below.
            if (!Service.OnlineMsg(false))
                return;
            Seletor.Selecionar<PainelVendasIdentificadasPeloCpfCnpj>();
        }

        protected virtual void GerarArquivoRegistrosPaf()
        {
            if (!Service.OnlineMsg(false))
                return;
            Seletor.Selecionar<PainelRegistroPafEcf>();
        }

        private void EnviarReducaoZ()
        {
            if (!Service.OnlineMsg(false))
                return;
            // Reduction Z is not transmitted here: the menu steps back and gives focus to the
            // fiscal document panel's information area.
            Seletor.Voltar();
            Seletor.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();
        }

        private void EnviarEstoque()
        {
            if (!Service.OnlineMsg(false))
                return;
            // Stock transmission runs synchronously on the calling thread before the menu closes
            // and focus moves to the fiscal document panel.
            EnvioPafEcfService.TransmitirEstoquesMenuFiscal();
            Seletor.Voltar();
            Seletor.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();
        }

        private void ParametrosDeConfiguracao()
        {
            // Reads the requirements profile through the session's selected profile, then company,
            // municipality and state.
            var perfil = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Municipio.Uf.Perfil;
            // The fixed lines are spaced to line up with the dashed separators; only the profile,
            // application name and version vary.
            var lista = new List<string>
            {
                "PARAMETROS DE CONFIGURACAO",
                "----------------------------------------------",
                $"Perfil de requisitos configurado: {perfil}",
                "----------------------------------------------",
                "Todas as  parametrizacoes  relacionadas  neste",
                "relatorio sao de  configuracao inacessivel  ao",
                "usuario do PAF-ECF.  A ativacao ou nao  destes",
                "parametros e determinada pela unidade federada",
                "e somente  pode ser feita  pela intervencao da",
                "empresa desenvolvedora do PAF-ECF.",
                "----------------------------------------------",
                "IDENTIFICACAO E CARACTERISTICAS DO PROGRAMA ",
                "APLICATIVO FISCAL",
                "----------------------------------------------",
                $"Nome comercial: {ArquivoAuxiliarService.NomeAplicativo}",
                $"Versao: {ArquivoAuxiliarService.VersaoAplicativo}",
                "Linguagem programacao: C#",
                "Sistema operacional: Windows",
                "Banco de dados PDV: Mongodb",
                "Banco de dados Retaguarda: Mongodb",
                "----------------------------------------------"
            };

            // Printing goes through ExecutarFuncao, so the printer-ready check, the loader and the
            // return to the previous panel all apply.
            ExecutarFuncao("Imprimindo parâmetros de configuração do PAF-ECF", () => EcfService.ImprimirRelatorioGerencialIdentificacaoParametrosDeConfiguracao(lista));
        }

        private void IdentificacaoDoPafEcf()
        {
            // Fixed developer identification lines followed by laudo, executable and
            // authentication data read from the auxiliary file. The laudo date uses the current
            // culture's short date format.
            var lista = new List<string>
            {
                "Identificacao da empresa desenvolvedora:",
                "CNPJ: 00.000.000/0001-00",
                "Razao Social: EMPRESA EXEMPLO S.A.",
                "Endereco: Rua Exemplo, 100 - Centro - Cidade Exemplo - UF",
                "Telefone: (00)0000-0000",
                "Contato: Fulano de Tal",
                "Identificacao do PAF-ECF:",
                $"Laudo: { ArquivoAuxiliarService.NumeroLaudo }",
                $"Data de emissao laudo: { ArquivoAuxiliarService.DataEmissaoLaudo.ToString("d") }",
                $"Nome comercial: {ArquivoAuxiliarService.NomeAplicativo}",
                $"Versao: { ArquivoAuxiliarService.VersaoAplicativo }",
                "Nome do EXE principal: SistemaG6.exe",
                $"MD5 do EXE principal: { ArquivoAuxiliarService.Md5ExecutavelPrincipal }",
                $"Versao da ER-PAF-ECF: { ArquivoAuxiliarService.VersaoErPafEcf }",
                $"Arquivo de autenticacoes: {ArquivoAuxiliarService.NomeArquivoRequisitoXi} - { ArquivoAuxiliarService.Md5ArquivosAutenticados }",
                "Lista dos arquivos autenticados:"
            };
            // After the header come the authenticated file names, then a heading and one line with
            // the fabrication number of each authorised ECF.
            lista.AddRange(ArquivoAuxiliarService.ListaArquivosAutenticados);
            lista.Add("Ecfs autorizados:");
            lista.AddRange(ArquivoAuxiliarService.Ecfs.Select(x => x.NumeroFabricacao));

            ExecutarFuncao("Imprimindo identificação do PAF-ECF", () => EcfService.ImprimirRelatorioGerencialIdentificacaoPafEcf(lista));
        }

        private void GerarArquivoMemoriaFiscal()
        {
            // The delegate returns the generated file's name, which GerarArquivo shows in its
            // success message.
            GerarArquivo("Gerando arquivo da memória fiscal", () => EcfService.GerarArquivoMemoriaFiscal());
        }

        private void GerarArquivoMemoriaFitaDetalhe()
        {
            GerarArquivo("Gerando arquivo da memória fita detalhe", () => EcfService.GerarArquivoMemoriaFitaDetalhe());
        }

        /// <summary>
        /// Async void, so callers cannot await it and get no result; the outcome is reported only
        /// through the loader, the dialog or the return to the previous panel.
        /// </summary>
        protected async void ExecutarFuncao(string mensagem, Action action)
        {
            LoaderProcessoService.MostrarLoader(mensagem);
            ExecutandoAcao = true;
            await Task.Factory.StartNew(() =>
            {
                // Throwing inside the task faults it, and the continuation shows this message
                // because it takes the inner exception of the AggregateException.
                if (!EcfService.Pronto)
                    throw new Exception("Emissor em erro!");
                // Waits for the printer to finish loading before calling the action, so the action
                // can assume the device is initialised.
                EcfService.AguardarEcfCarregado();
                action();
            }).ContinueWith((task) =>
            {
                // Scheduled with TaskScheduler.FromCurrentSynchronizationContext, so the loader
                // and dialog are touched on the thread that called ExecutarFuncao.
                LoaderProcessoService.EsconderLoader();
                ExecutandoAcao = false;
                if (task.IsFaulted)
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message);
                else
                    Seletor.Voltar();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Like ExecutarFuncao, but it does not check EcfService.Pronto or touch ExecutandoAcao. It
        /// also shows the file name returned by func before stepping back.
        /// </summary>
        private async void GerarArquivo(string mensagem, Func<string> func)
        {
            LoaderProcessoService.MostrarLoader(mensagem);
            await Task.Factory.StartNew(() =>
            {
                EcfService.AguardarEcfCarregado();
                return func();
            }).ContinueWith((task) =>
            {
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message);
                else
                {
                    // task.Result is read only on the non-faulted branch, where it holds the name
                    // returned by func.
                    DialogoFactory.MostrarDialogoConfirma($"Arquivo {task.Result} gerado com sucesso.");
                    Seletor.Voltar();
                }
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void GerarTabelaIndiceTecnicoProducao()
        {
            // Maps each stored composition to a Composicao whose components carry the product's
            // internal code, description, quantity and unit abbreviation. The projection is
            // deferred, so it is enumerated by Any and again by the file.
            var composicoes = _produtoServicoRepositoryRead.ObterComposicoes().Select(x => new Composicao(x.CodigoInterno,x.Descricao,
                x.Componentes.Select(y=>new Componente(y.Produto.CodigoInterno,y.Produto.Descricao,y.Quantidade,y.Produto.UnidadeMedida.Sigla))));

            // With no compositions, no file is written and only the notice that this PAF-ECF does
            // not deduct stock by production indices is shown.
            if (!composicoes.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Este PAF-ECF não executa funções de baixa de estoque com base em índices técnicos de produção, não podendo ser utilizado por estabelecimento que necessite deste recurso.");
                return;
            }

            var arquivo = new PafEcfArquivoTabelaIndiceTecnicoProducao(composicoes);
            // The file goes into a Fiscal folder under the application's base directory.
            arquivo.CaminhoDoArquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");
            arquivo.ChavePrivada = MelriRa.Infrastructure.Crosscutting.Criptografia.Hash.RetornarChavePrivadaInformacaoDecifrada();
            // Saving happens synchronously on the UI thread, with no loader or printer
            // involvement.
            arquivo.Salvar();
            DialogoFactory.MostrarDialogoConfirma($"Arquivo {arquivo.ObterCaminhoCompleto()} gerado com sucesso.");
        }

        private void GerarArquivoRequisicoesExternasRegistradas()
        {
            if (!Service.OnlineMsg(false))
                return;

            Seletor.Selecionar<PainelRequisicoesExternasRegistradas>();
        }

        private void TransmitirArquivosRequisitoXXVI()
        {
            if (!Service.OnlineMsg(false))
                return;

            Seletor.Selecionar<PainelTransmissaoArquivosRequisitoXXVI>();
        }

        public string Titulo => "Menu fiscal";

        public override void EnterMethod()
        {
            // Does nothing when no item is selected or a printer action is still running;
            // otherwise it invokes the selected item's action, if it has one.
            if (!Lista.PossuiItemSelecionado || ExecutandoAcao)
                return;
            Lista.ItemSelecionado.Acao?.Invoke();
        }

        public override void Load()
        {
            // Each time the panel loads, the selection returns to the first option.
            Lista.PosicionarNoPrimeiro();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
            "[ Enter ] Confirmar",
            "[ Esc ] Sair"
        };

        /// <summary>
        /// F12 is the shortcut that opens this menu from the ribbon.
        /// </summary>
        public KeyGestureCustom Key => new KeyGestureCustom(System.Windows.Input.Key.F12);

        public string ToolTip => Titulo;
    }
}
