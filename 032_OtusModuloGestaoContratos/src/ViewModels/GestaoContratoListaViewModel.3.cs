/*
 * View-model actions for the contract management list: cancelling, renewing, printing, viewing the
 * report and opening attachments for the selected contract, plus helpers that turn a contract's
 * services into movement items. Each action comes as a pair of a guard method checking selection
 * and permissions and an action method that calls the module service through `_service.Canal` and
 * then refreshes the list through `Pesquisa.Contexto.PesquisarCommand`. Renewal flows navigate to
 * another view and subscribe once to `NavigationService.Navigated` so the list is searched again
 * on return. Printing either merges a stored Word model into a temporary file opened by the OS or
 * prints a DevExpress report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function.ModeloContrato;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoContratos.Function;
using Otus.Modulo.GestaoContratos.Reports;
using Otus.Modulo.GestaoContratos.Views;
using Otus.Modulo.GestaoContratos.Windows;
using Prism.Regions;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel : ListaSelecaoReferencia<GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService, MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato>
    {
        #region Métodos

        /// <summary>
        /// Picks which contract lines become items. For VendaPedidoOs and
        /// DocumentoRecebimentoMercadoria every line is kept; for any other type only lines whose
        /// product is a service pass. For example, a contract with two services and one product
        /// yields three items for VendaPedidoOs but two for FaturaServico.
        /// </summary>
        private IEnumerable<ItemDto> ObterDtoCriarItem(ContratoValidoDto contrato, TipoMovimentacao tipo)
        {
            if (tipo == TipoMovimentacao.VendaPedidoOs || tipo == TipoMovimentacao.DocumentoRecebimentoMercadoria)
            {
                // Products and services both go through here.
                return CriarItemDto(contrato.Servicos, contrato, tipo);
            }

            // retorna apenas os serviços
            return CriarItemDto(contrato.Servicos.Where(x => x.ProdutoServicoEmpresa.ProdutoServico.IsServico), contrato, tipo);
        }

        /// <summary>
        /// Builds one item per contract line, each with informed quantity 1 and a stock entry of
        /// quantity 1, priced at the line's contract value. A missing technician becomes a
        /// PessoaDtoNull instead of null.
        /// </summary>
        private IEnumerable<ItemDto> CriarItemDto(IEnumerable<ServicoContratoDto> servicosContratoDto, ContratoValidoDto contrato, TipoMovimentacao tipo)
        {
            // ToList runs the projection at once, so `ObterEmpresa` makes one service call per
            // line right here, not later when the items are enumerated.
            return servicosContratoDto.Select
            (
                servicoContratoDto => new ItemDto
                {
                    ProdutoServicoEmpresaReferencia = servicoContratoDto.ProdutoServicoEmpresaReferencia,
                    QuantidadeInformada = 1,
                    Estoque = new EstoqueDto { Id = servicoContratoDto.ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = 1 },
                    PessoaMovimentacao = contrato.Pessoa,
                    EmpresaMovimentacao = ObterEmpresa(),
                    PrecoUnitarioInformado = servicoContratoDto.Valor,
                    TecnicoResponsavel = contrato.Tecnico ?? new PessoaDtoNull(),
                    TipoMovimentacao = tipo,
                    CalculadoPeloSistema = true,
                    DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                    Numero = 2
                }
            ).ToList();
        }

        /// <summary>
        /// Obtém os dados da empresa logada
        /// </summary>
        /// <returns>Empresa</returns>
        private PessoaDto ObterEmpresa()
        {
            // Looks up the logged company by its id through the person module service channel, so
            // the result is the full person record returned by the service.
            return _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
        }

        public bool PodeCancelar()
        {
            // Cancelling depends only on the user's permission. It does not look at the selection
            // or the cancelled flag.
            return DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato, PermitirCancelarContrato>();
        }

        private void Cancelar()
        {
            var observacao = string.Empty;
            // The observation is passed by ref, so whatever the user types comes back in
            // `observacao`.
            var dialogoResult = DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", 
                string.Format("Informe uma observação para cancelar o contrato número {0}.", Itens.Selecionado.NumeroContrato),
                null, false);

            // Anything other than OK, such as closing the dialog, leaves the contract untouched
            // and sends nothing to the service.
            if (dialogoResult != MessageBoxResult.OK)
            {
                return;
            }

            // The service returns the cancelled contract. Its number is used for the notification,
            // not the number from the list row.
            var gestaoContratoDto = _service.Canal(x => x.Cancelar
            (
                new GestaoContratoHistoricoDto
                {
                    Observacao = observacao.ToStringEmptyWhenNull(),
                    IdContrato = Itens.Selecionado.Dto.Id
                }
            ));

            _notificacao.MostrarNotificacao(string.Format("Contrato número {0} foi cancelado", gestaoContratoDto.NumeroContrato));

            // Runs the search again so the list shows the contract's new state.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        public bool PodeRenovar()
        {
            // Renewal needs a valid selected contract that is not cancelled and the renewal
            // permission. The null check on Itens comes first so the other checks never touch a
            // missing list.
            return Itens.IsNotNull() && Itens.SelecionadoValido && !Itens.Selecionado.Dto.Cancelado && 
                   DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato, PermitirRenovarContrato>();
        }

        private void Renovar()
        {
            // The target view gets both the raw DTO and a ready-made RenovarContratoViewModel
            // built from it.
            var parameters = new NavigationParameters() 
            {
                { "Dto", Itens.Selecionado.Dto },
                { "RenovarContratoViewModel", new RenovarContratoViewModel(Itens.Selecionado.Dto) }
            };

            Navegar
            (
                typeof(RenovarContratoFichaView).Name, 
                navigationResult => { }, 
                parameters
            );

            // Subscribed after navigating. The handler removes itself on its first call, so each
            // renewal refreshes the list at most once.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        public bool PodeRenovarContratosEmMassa()
        {
            // Mass renewal is offered only while no rows are checked in ItensSelecionados, and it
            // does not require a selected row.
            return Itens.IsNotNull() && !ItensSelecionados.Any() && DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato, PermitirRenovarContrato>();
        }

        private void RenovarContratosEmMassa()
        {
            var parameters = new NavigationParameters()
            {
                { "RenovarContratosEmMassaViewModel", new RenovarContratosEmMassaViewModel() }
            };

            Navegar
            (
                typeof(RenovarContratosEmMassaFichaView).Name, 
                navigationResult => { }, 
                parameters
            );
            
            // Same one-shot refresh subscription as single renewal.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void Visualizar()
        {
            // The window is maximized for the report view, and the VoltarAction passed below
            // restores it when the user goes back.
            Resolucao.To<ResolucaoBase>().Maximizar();

            var parameters = new NavigationParameters()
            {
                { "ItemModuloCreator", 125 },
                { "VoltarAction", new Action(() => Resolucao.To<ResolucaoBase>().Restaurar()) }
            };

            Navegar
            (
                "RelatorioFichaView", 
                navigationResult => { }, 
                parameters
            );
        }

        public bool PodeImprimir()
        {
            // No list or no valid selection means nothing to print.
            if (Itens.IsNull() || !Itens.SelecionadoValido)
            {
                return false;
            }

            var dto = Itens.Selecionado?.Dto;

            // The DTO must also report printable content, so a selected contract without it keeps
            // the command disabled.
            return dto != null && dto.PossuiConteudoParaImpressao;
        }

        private void ImprimirContrato()
        {
            try
            {
                // The loader is hidden in the finally block, so it disappears whether printing
                // succeeds or throws.
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                var dto = Itens.Selecionado.Dto;

                // Caso o contrato utilize modelo, gera o documento mesclado aberto por um processo, caso contrário faz a impressão pelo DevExpress
                if (dto.TipoImpressaoContrato == 1)
                {
                    GerarContratoDeModelo(dto);
                }
                else
                {
                    // Non-model contracts are printed from the DTO and its DadosContrato through
                    // the non-fiscal printer service.
                    var reportImpressao = new ImpressoContrato(dto, dto.DadosContrato);   
                    _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(reportImpressao);
                }
            }
            catch (Exception e)
            {
                // Any failure from either path, including model merge, PDF conversion or file
                // writing, is shown to the user and not rethrown.
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private void GerarContratoDeModelo(GestaoContratoDto dto)
        {
            // Blocks on the task's Result, so the UI thread waits for the model file download.
            var arquivoModelo = _service.Canal(service => service.ObterModeloContrato(dto.Id)).Result;

            // With no model bytes, the user is told no .docx was found and nothing is written or
            // opened.
            if (arquivoModelo == null || arquivoModelo.Length == 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum modelo de contrato (.docx) foi encontrado para este contrato.");
                return;
            }

            // Fills the model's fields with values built from the contract DTO; the model file
            // name is passed along with the bytes.
            var documentoContrato = MesclagemDocumentoWord.Mesclar(arquivoModelo, CamposContrato.MontarValores(dto), dto.NomeArquivoModeloContrato);

            var extensao = Path.GetExtension(dto.NomeArquivoModeloContrato);

            // A model name with no extension falls back to .docx so the temporary file still opens
            // in a word processor.
            if (string.IsNullOrEmpty(extensao))
            {
                extensao = ".docx";
            }

            // The loader is hidden before the yes/no prompt so it does not sit over the dialog; it
            // is shown again only if PDF conversion is chosen, and the caller's finally hides it
            // at the end.
            LoaderProcessoService.EsconderLoader();
            var dialogoResult = DialogoFactory.MostrarDialogoSimNao("Deseja gerar o contrato em PDF?\n Caso contrário, o contrato será aberto em seu formato original.");
            if (dialogoResult == MessageBoxResult.Yes)
            {
                LoaderProcessoService.MostrarLoader("Gerando PDF...");
                documentoContrato = ConversorDocumentoParaPdf.Converter(documentoContrato, dto.NomeArquivoModeloContrato);
                extensao = ".pdf";
            }

            // The second-level timestamp keeps repeated prints of the same contract from writing
            // to the same temp file name, for example "Contrato 15 - yyyyMMdd HHmmss.pdf".
            var nomeArquivo = $"Contrato {dto.NumeroContrato} - {DateTime.Now:yyyyMMdd HHmmss}{extensao}";
            var caminhoArquivo = Path.Combine(Path.GetTempPath(), nomeArquivo);
            
            File.WriteAllBytes(caminhoArquivo, documentoContrato);
            
            // Opens the file with whatever application the OS associates with its extension.
            System.Diagnostics.Process.Start(caminhoArquivo);
        }

        private bool PodeVisualizar()
        {
            // Needs the report permission, one of the two administrator functions, and
            // PodeSelecionar to be false, so the list is not in selection mode.
            return Sessao.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato, VisualizarRelatorio>() && 
                   DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador), typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)) && !PodeSelecionar();
        }

        /// <summary>
        /// Caso só seja possível alterar e imprimir o contrato caso ele não esteja cancelado o botão anexos não pode restringir essa regra.
        /// Pois o cancelamento de anexos é feito pela ação de cancelamento do anexo, uma vez restringido por esse método a tela fica
        /// totalmente inválida.
        /// </summary>
        /// <returns>True e pode exibir um anexo do contrato</returns>
        private bool PodeExibirAnexos()
        {
            // Only a valid selection is needed here, so attachments stay reachable for cancelled
            // contracts.
            return Itens.IsNotNull() && Itens.SelecionadoValido;
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ImagemViewModel> Imagens
        {
            get { return GetProperty(() => Imagens); }
            set { SetProperty(() => Imagens, value); }
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ArquivoViewModel> Arquivos
        {
            get { return GetProperty(() => Arquivos); }
            set { SetProperty(() => Arquivos, value); }
        }

        private async Task Anexos()
        {
            // Contracts without a positive id are skipped and no window opens.
            if (Itens.Selecionado.Dto.Id <= 0)
            {
                return;
            }

            // The attachment data and the contract model are fetched one after the other. The
            // window opens only after both have arrived.
            var contrato = await _service.Canal
            (
                async service => await service.ObterGestaoContratoParaAnexo(Itens.Selecionado.Dto.Id)
            );
            var modelo = await _service.Canal(service => service.ObterModeloContratoAsync(Itens.Selecionado.Dto.Id));

            var anexoFichaWindow = new AnexoGestaoContratoFichaWindow(contrato, modelo);

            anexoFichaWindow.Topmost = true;
            anexoFichaWindow.Topmost = false;
            // Owning the window by the main window keeps it above the main window while the modal
            // dialog is open.
            anexoFichaWindow.Owner = Application.Current.MainWindow;
            anexoFichaWindow.ShowInTaskbar = true;

            // ShowDialog blocks until the attachment window closes.
            anexoFichaWindow.ShowDialog();
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // Remove o evento, pois pode ser registrado mais de uma vez
            NavigationService.Navigated -= NavigationServiceOnNavigated;

            // Refreshes the list after a renewal view navigates, so renewed contracts show up.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        private Task<TotalContratoDto> ObterTotaisContratos(IGestaoContratoModuleService service)
        {
            // Totals use the same search object as the current list query, so they match the
            // filters on screen.
            return service.ObterTotais(ObterObjetoPesquisaDto());
        }

        private IEnumerable<ItemDto> ObterItensContratoSelecionado(ContratoValidoDto contrato)
        {
            // FaturaServico takes the filtered path in `ObterDtoCriarItem`, so only service lines
            // are returned.
            return ObterDtoCriarItem(contrato, TipoMovimentacao.FaturaServico);
        }

        private Task<ItemDto> CriarItemMovimentacaoSelecionado(ItemDto item)
        {
            return _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(item));
        }

        private IEnumerable<ItemDto> ObterItensContratoTodos(ContratoValidoDto contrato)
        {
            // Uses the same FaturaServico filtering as the selected-contract variant.
            return ObterDtoCriarItem(contrato, TipoMovimentacao.FaturaServico);
        }

        private Task<ItemDto> CriarItemMovimentacaoTodos(ItemDto item)
        {
            return _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(item));
        }

        private ItemDto CriarItemMovimentacao(ItemDto item)
        {
            // Blocks on Result, so the calling thread waits for the movement service to finish
            // creating the item.
            return _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(item)).Result;
        }

        private Task<ItemDto> CriarItemMovimentacaoAsync(ItemDto dto)
        {
            return _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(dto));
        }

        #endregion Métodos

        #region Commands

        public ICommand FaturarContratosSelecionadosCommand { get; set; }
        public ICommand GerarFaturasFiscaisContratosSelecionadosCommand { get; set; }
        public ICommand FaturarTudoCommand { get; set; }
        public ICommand GerarFaturaFiscalTudoCommand { get; set; }
        public ICommand GerarDavOsCommand { get; set; }
        public ICommand GerarNotaManualCommand { get; set; }
        public ICommand CancelarContratoCommand { get; set; }
        public ICommand RenovarContratoCommand { get; set; }
        public ICommand RenovarContratosEmMassaCommand { get; set; }
        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand ImprimirContratoCommand { get; set; }
        public ICommand ImprimirFaturaLocacaoCommand { get; set; }
        public ICommand ExibirAnexosCommand { get; set; }

        #endregion Commands

        #region> Dispose

        /// <summary>
        /// Clears the billing and mass renewal commands before the base class disposes the rest of
        /// the view-model.
        /// </summary>
        public override void Dispose()
        {
            FaturarContratosSelecionadosCommand = null;
            GerarFaturasFiscaisContratosSelecionadosCommand = null;
            FaturarTudoCommand = null;
            GerarFaturaFiscalTudoCommand = null;
            GerarDavOsCommand = null;
            GerarNotaManualCommand = null;
            RenovarContratosEmMassaCommand = null;

            base.Dispose();
        }

        #endregion Dispose

    }
}
