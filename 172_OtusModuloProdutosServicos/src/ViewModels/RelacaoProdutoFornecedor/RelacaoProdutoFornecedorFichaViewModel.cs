/*
 * Imports an NF-e XML file into a form that links each supplier item to a company product or
 * service record, then saves that link and the resulting stock. OnParametroInformado starts
 * ImportarXml, which gets an import object from the service, gives every unimported item its own
 * copy of a default product record, loads brands and lines, and passes them all to CriarViewModel.
 * Gravar saves through Persistir. Once every item is linked, it closes the form and publishes the
 * XML path. The static _iniciouImportacao flag blocks a second import until a save of a fully
 * linked relation or FecharView clears it.
 */
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Linhas;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.ProdutosServicos.ViewModels.RelacaoProdutoFornecedor
{
    public partial class RelacaoProdutoFornecedorFichaViewModel :
        FichaBasePersistir<RelacaoProdutoFornecedorDto, RelacaoProdutoFornecedorViewModel>
    {
        #region Atributos/Propriedades

        private readonly IEventPublisher _eventPublisher;
        private readonly IWService _service;
        private readonly INotificacao _notificacao;
        /// <summary>
        /// Static, so every instance of this form shares it. While it is true, OnParametroInformado
        /// ignores any new XML path.
        /// </summary>
        private static bool _iniciouImportacao;
        /// <summary>
        /// Set by ImportarXml when the service refuses the file. The import continuation reads it
        /// so that a refused import does not set _iniciouImportacao.
        /// </summary>
        private bool _importacaoRecusada;
        /// <summary>
        /// Read from the "VoltarAction" navigation parameter and invoked by FecharView before the
        /// base close.
        /// </summary>
        private Action _voltarAction;

        public ICommand CompararCommand { get; set; }
        public ICommand CadastrarTodosProdutosNaoRelacionadosCommand { get; set; }
        public ICommand MinimizarCommand { get; set; }
        public ICommand MaximizarCommand { get; set; }

        public RelacaoProdutoFornecedorViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        #endregion

        public RelacaoProdutoFornecedorFichaViewModel(
             IEventPublisher eventPublisher
            , IWService service
            , INotificacao notificacao)
            : base("Relação Produto/Fornecedor")
        {
            _eventPublisher = eventPublisher;
            _service = service;
            _notificacao = notificacao;
            // Saving and bulk registration use async commands. Their can-execute delegates decide
            // when the buttons are enabled, while Minimizar and Maximizar have no guard.
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
            CompararCommand = new DelegateCommand(Comparar, PodeComparar);
            CadastrarTodosProdutosNaoRelacionadosCommand = new AsyncCommand(CadastrarTodosProdutosNaoRelacionados, PodeCadastrarTodosProdutosNaoRelacionados);
            MinimizarCommand = new DelegateCommand(Minimizar);
            MaximizarCommand = new DelegateCommand(Maximizar);
        }

        protected override bool PodeGravar()
        {
            // An unloaded view model or a list with no valid item gives false. One item with
            // Valido set is enough to allow a save.
            return ViewModel.IsNotNull() && ViewModel.ItensRelacaoProdutoFornecedor.Any(x => x.Valido);
        }

        /// <summary>
        /// Even when some items are still unlinked, the relation is persisted and stored in
        /// DtoAtualizado. The form stays open so the user can keep linking. Errors only appear in a
        /// dialog, and the loader is hidden in every case.
        /// </summary>
        protected override async Task Gravar()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Gravando...");
                var dto = await Persistir(Formulario as IFormularioEntity);
                DtoAtualizado = dto;

                if (ViewModel.TodosItensRelacionados)
                {
                    DisableConfirmOnClose();
                    FecharView();
                    _eventPublisher.Publish(new GravouRelacaoProdutoFornecedorEvent(ViewModel.CaminhoArquivoXmlNfe));
                    // Cleared after the event is published, so the next XML path passed to a form
                    // is imported again.
                    _iniciouImportacao = false;
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                // Hidden through ThreadPrincipal because this code can run after an await.
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        private bool PodeComparar()
        {
            // Needs the same conditions as saving, plus an administrator user.
            return PodeGravar() && DadosSistema.IsAdministrador;
        }

        private void Comparar()
        {
            // Opens the entry list for selection. The callback runs with the selected movements,
            // builds the order-versus-delivery comparison and navigates to the comparison form.
            var param = new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>
                (
                    "MovimentacaoEntradaListaView",
                    async dtos =>
                    {
                        LoaderProcessoService.MostrarLoader("Processando...");

                        try
                        {
                            var itensPedidosCompra = new List<ItemDto>();

                            foreach (var dto in dtos)
                            {
                                // Each selected movement is reloaded one at a time through
                                // AtualizarDtoAsync to get its items, then read as a
                                // MovimentacaoDto.
                                var dtoComItens = await _service.Canal<IMovimentacaoEntradaModuleService, Task<MovimentacaoBaseDto>>(
                                  service => service.AtualizarDtoAsync(dto));

                                var movimentacaoEntradaDto = dtoComItens as MovimentacaoDto;
                                itensPedidosCompra.AddRange(movimentacaoEntradaDto.Itens);
                            }

                            // With no items the method returns without navigating, and the finally
                            // block still hides the loader.
                            if (!itensPedidosCompra.Any())
                                return;

                            var itensComparacao = new List<ComparacaoPedidoCompraItem>();

                            // Groups the ordered items by product reference. Each group is matched
                            // to the relation items whose ProdutoServicoEmpresa.Id equals that
                            // key.
                            var itensAgrupados = itensPedidosCompra.GroupBy(x => x.ProdutoServicoEmpresaReferencia);
                            foreach (var itemAgrupado in itensAgrupados)
                            {
                                var itensFornecedores = ViewModel.ItensRelacaoProdutoFornecedor.Where(x => x.ProdutoServicoEmpresa.Id.Equals(itemAgrupado.Key));

                                // The ordered average is weighted by quantity, but the delivered
                                // average is a plain mean of prices. For example, ordered items 2
                                // at 10 and 3 at 20 give QuantidadePedida 5 and an average of
                                // (20+60)/5 = 16. Delivered items priced 10 and 20 average 15
                                // whatever their quantities are. When no relation item matches,
                                // both delivered fields are 0.
                                itensComparacao.Add(new ComparacaoPedidoCompraItem
                                {
                                    ProdutoServicoEmpresaReferencia = itemAgrupado.Key,
                                    Codigo = itemAgrupado.FirstOrDefault().ProdutoServico.CodigoInterno,
                                    Barras = itemAgrupado.FirstOrDefault().ProdutoServico.Produto.CodigoBarras,
                                    Descricao = itemAgrupado.FirstOrDefault().ProdutoServico.Descricao,
                                    QuantidadePedida = itemAgrupado.Sum(x => x.Quantidade),
                                    QuantidadeEntregue = itensFornecedores.Any() ? itensFornecedores.Sum(y => y.Quantidade) : 0,
                                    ValorUnitarioMedioPedido = itemAgrupado.Sum(x => x.PrecoUnitario * x.Quantidade) / itemAgrupado.Sum(x => x.Quantidade),
                                    ValorUnitarioMedioEntregue = itensFornecedores.Any() ? itensFornecedores.Average(v => v.PrecoUnitario) : 0
                                });
                            }

                            var navegationParameter = new NavigationParameters { { "Itens", itensComparacao } };
                            // The comparison form gets the items under "Itens" and a back action
                            // that maximizes this form's layout again.
                            navegationParameter.Add("VoltarAction", (Action)(() => { Resolucao.To<ResolucaoBase>().Maximizar(); }));
                            Navegar("ComparacaoPedidoCompraFichaView",
                                    delegate (NavigationResult result)
                                    {
                                        DisableConfirmOnClose();
                                        Resolucao.To<ResolucaoBase>().Maximizar();
                                    }, navegationParameter);
                        }
                        finally
                        {
                            LoaderProcessoService.EsconderLoader();
                        }
                    }, true);

            // Starts the entry search with empty text. After navigation, the close confirmation is
            // turned off and the layout is restored.
            param.Parametros.Add("InformacaoPesquisaPedidoCompra", string.Empty);
            param.Parametros.Add("VoltarAction", (Action)(() => { Resolucao.To<ResolucaoBase>().Maximizar(); }));
            Navegar("MovimentacaoEntradaListaView",
                    delegate
                    {
                        DisableConfirmOnClose();
                        Resolucao?.To<ResolucaoBase>()?.Restaurar();
                    }, param.Parametros);
        }

        private async Task CadastrarTodosProdutosNaoRelacionados()
        {
            // Does nothing unless the user answers Yes. It then runs two passes: first the
            // unlinked items that have a supplier barcode, then the items without one.
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! Serão cadastrados todos os produtos não vinculados da lista, este processo é irreversível. Deseja continuar?")
                != MessageBoxResult.Yes) { return; }

            LoaderProcessoService.MostrarLoader("Cadastrando todos os produtos");

            try
            {
                // Unlinked items hold a ProdutoServicoEmpresaDtoNull placeholder. Only those with
                // a supplier barcode are registered one by one here.
                var itensNaoVinculados = ViewModel.ItensRelacaoProdutoFornecedor
                    .Where(x => x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>() &&
                               !x.BarrasFornecedor.IsNullOrEmpty()).ToListEmptyWhenNull();

                foreach (var item in itensNaoVinculados)
                {
                    // Builds the new record from the item itself, sends it to AdicionarAsync, and
                    // then links the item to the returned record.
                    await item.ObterProdutoServicoEmpresaDtoParaIncluir(true)
                        .ContinueWith(async task =>
                        {
                            await _service.Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(
                                service => service.AdicionarAsync(task.Result))
                                .ContinueWith(task2 =>
                                {
                                    // Matches a duplicate by the text of the innermost exception
                                    // message. In that case the code looks for another relation
                                    // item already linked to a product with the same barcode and
                                    // reuses its record.
                                    if (task2.IsFaulted &&
                                        MelriRa.Infrastructure.Crosscutting.Helper.HelperException.GetLastException(task2.Exception).Message.Contains("O código de barras e/ou código interno já foi cadastrado!"))
                                    {
                                        var produtoServicoEmpresa = ViewModel.ItensRelacaoProdutoFornecedor
                                            .FirstOrDefault(x => x.ProdutoServicoEmpresa.ProdutoServico.Produto.CodigoBarras.Equals(item.BarrasFornecedor))?.ProdutoServicoEmpresa;

                                        if (produtoServicoEmpresa.IsNotNull())
                                        {
                                            // Item updates go through ThreadPrincipal because they
                                            // run inside task continuations.
                                            ThreadPrincipal.Executar(() => { item.SetarProdutoServicoEmpresaCadastrado(produtoServicoEmpresa, true); });
                                        }
                                    }
                                    else
                                    {
                                        ThreadPrincipal.Executar(() => { item.SetarProdutoServicoEmpresaCadastrado(task2.Result, true); });
                                    }
                                });
                        });
                }

                // Second pass: unlinked items with no supplier barcode are grouped by Codigo. Each
                // group creates one record and every item in it is linked to that record. For
                // example, three lines with code "A1" cause a single AdicionarAsync call, and all
                // three get its result.
                var todosItensNaoVinculados = ViewModel.ItensRelacaoProdutoFornecedor
                    .Where(x => x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>() &&
                               x.BarrasFornecedor.IsNullOrEmpty())
                    .ToListEmptyWhenNull()
                    .GroupBy(x => x.Codigo)
                    .ToListEmptyWhenNull();

                foreach (var agrupamento in todosItensNaoVinculados)
                {
                    await agrupamento.FirstOrDefault().ObterProdutoServicoEmpresaDtoParaIncluir(true)
                        .ContinueWith(async task =>
                        {
                            await _service.Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(
                                service => service.AdicionarAsync(task.Result))
                                .ContinueWith(task2 =>
                                {
                                    foreach (var item in agrupamento)
                                    {
                                        ThreadPrincipal.Executar(() => { item.SetarProdutoServicoEmpresaCadastrado(task2.Result, true); });
                                    }
                                });
                        });
                }
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeCadastrarTodosProdutosNaoRelacionados()
        {
            // Enabled only with a loaded view model, permission to add a ProdutoServico, and at
            // least one item still holding the placeholder. The supplier barcode is not checked
            // here.
            return ViewModel.IsNotNull() &&
                   DadosSistema.VerificarPermissao<ProdutoServico, Adicionar>() &&
                   ViewModel.ItensRelacaoProdutoFornecedor.Any(x => x.ProdutoServicoEmpresa.Is<ProdutoServicoEmpresaDtoNull>());
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The loader is shown first, so every early exit below must hide it again.
            LoaderProcessoService.MostrarLoader("Processando...");

            // Because of the "as" cast, a missing or non-string "CaminhoXml" value is treated like
            // null, and the form only hides the loader.
            var caminhoXmlNfe = navigationParameters["CaminhoXml"] as string;
            if (caminhoXmlNfe.IsNull() || _iniciouImportacao)
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                return;
            }

            _voltarAction = navigationParameters["VoltarAction"] as Action;
            // The Resolucao taken here is the layout object that Maximizar and the back actions
            // later change.
            Resolucao = navigationParameters["Resolucao"] as ResolucaoBase;
            _importacaoRecusada = false;

            // Not awaited. The continuation sets the static flag only when the import was not
            // refused, hides the loader, shows any fault and returns focus to the form.
            ImportarXml(caminhoXmlNfe).ContinueWith(
               task =>
               {
                   _iniciouImportacao = !_importacaoRecusada;

                   ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);

                   if (task.IsFaulted)
                   {
                       MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(task.Exception);
                   }

                   RecuperarFoco();
               });
        }

        /// <summary>
        /// Sends the raw bytes of the whole file to the service. Exceptions raised inside the try
        /// are logged and shown here, so they do not reach the OnParametroInformado continuation as
        /// a fault.
        /// </summary>
        private async Task ImportarXml(string caminhoXmlNfe)
        {
            var log = new GerarLog();

            try
            {
                log.GravarLog($"ImportarXml: {caminhoXmlNfe}");

                var importacaoDto = await _service.Canal<IImportacaoXmlModuleService, Task<ImportacaoXmlNFeDto>>(
                    service => service.ObterObjetoImportacaoXmlNFe(File.ReadAllBytes(caminhoXmlNfe)));

                // A ProdutoServicoEmpresa-style placeholder object marks a refused file. The
                // service message is used if present, otherwise a default text. The dialog and the
                // close run on the main thread.
                if (importacaoDto.Is<ImportacaoXmlNFeDtoNull>())
                {
                    var mensagem = importacaoDto.Mensagem.IsNullOrEmpty() ? "Não foi possível importar o XML." : importacaoDto.Mensagem;
                    log.GravarLog($"ImportarXml recusado: {mensagem}");

                    _importacaoRecusada = true;
                    ThreadPrincipal.Executar(() =>
                    {
                        DialogoFactory.MostrarDialogoConfirma(mensagem);
                        FecharView();
                    });

                    return;
                }

                importacaoDto.Caminho = caminhoXmlNfe;
                // The default record is fetched once and deep-copied into each unimported item
                // with NClone. Each item then owns a separate graph, so editing one item's record
                // leaves the others unchanged.
                var produtoServicoEmpresaDtoPadrao = _service.Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(
                    service => service.ObterDtoAsync()).Result;

                foreach (var item in importacaoDto.ItensNaoImportadosNfe)
                {
                    item.ProdutoServicoEmpresa = NClone.Clone.ObjectGraph(produtoServicoEmpresaDtoPadrao);
                }

                // Only the first page of active brands is read, with an empty filter and a page
                // size of 500, so at most 500 brands are loaded. The same limit applies to lines
                // below.
                var paginaMarcas = await _service.Canal<IMarcaModuleService, Task<PaginaEntityDto>>(
                    service => service.PesquisarAtivosAsync(string.Empty, 1, 500));

                var marcas = paginaMarcas.Lista.Cast<MarcaDto>().ToListEmptyWhenNull();

                var paginaLinhas = await _service.Canal<ILinhaModuleService, Task<PaginaEntityDto>>(
                    service => service.PesquisarAtivosAsync(string.Empty, 1, 500));

                var linhas = paginaLinhas.Lista.Cast<LinhaDto>().ToListEmptyWhenNull();

                CriarViewModel(importacaoDto, marcas, linhas);
            }
            catch (Exception e)
            {
                log.GravarLog($"Exception ImportarXml: {caminhoXmlNfe}");
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// When produtoDefinido and navegarParaProdutoServicoLista are both true, the lookup is
        /// skipped and the product list opens at once. Otherwise the record is looked up by barcode
        /// and then by description. A result is passed to callback only if it passes the product or
        /// service rule selected by isProduto.
        /// </summary>
        protected void PesquisarProdutoServico(string barrasFornecedor, string descricao, bool isProduto, bool produtoDefinido, Action<ProdutoServicoEmpresaDto> callback, bool navegarParaProdutoServicoLista, string produtoXml)
        {
            var log = new GerarLog();
            try
            {
                log.GravarLog($"PesquisarProdutoServico: {barrasFornecedor} {descricao}");

                if (produtoDefinido && navegarParaProdutoServicoLista)
                {
                    NavegarProdutoServicoLista(barrasFornecedor, descricao, isProduto, callback, produtoXml);
                }
                else
                {
                    var produtoServicoDto = _service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(
                        service => service.ObterProdutoServicoEmpresaPorIdentificador(barrasFornecedor));

                    // The description lookup runs only when the barcode lookup returns exactly the
                    // placeholder type.
                    if (produtoServicoDto.IsExactlyObject<ProdutoServicoEmpresaDtoNull>())
                    {
                        produtoServicoDto = _service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(
                            service => service.ObterProdutoServicoEmpresaPorIdentificador(descricao));

                        log.GravarLog($"PesquisarProdutoServico (Encontrou pela descrição): {produtoServicoDto.ProdutoServico.CodigoInterno} {produtoServicoDto.ProdutoServico.Descricao}");

                        // A description match is dropped unless its text equals the XML
                        // description exactly, using an ordinal, case-sensitive comparison. This
                        // only applies when the code is not going on to the list. For example,
                        // "PARAFUSO 5MM" and "PARAFUSO 5 MM" do not match.
                        if (produtoServicoDto.IsExactlyObject<ProdutoServicoEmpresaDto>() && !produtoServicoDto.ProdutoServico.Descricao.Equals(descricao) && !navegarParaProdutoServicoLista)
                        {
                            log.GravarLog("PesquisarProdutoServico (Desconsiderado por não ter a mesma descrição do produto do XML)");
                            produtoServicoDto = new ProdutoServicoEmpresaDtoNull();
                        }
                    }

                    // If the validation rule rejects a record that was found, callback is not
                    // called and no list is opened.
                    if (produtoServicoDto.IsNot<ProdutoServicoEmpresaDtoNull>())
                    {
                        if (isProduto)
                        {
                            if (ValidarProduto.Execute(produtoServicoDto)) { callback(produtoServicoDto); }
                        }
                        else
                        {
                            if (ValidarServico.Execute(produtoServicoDto)) { callback(produtoServicoDto); }
                        }
                    }
                    else if (navegarParaProdutoServicoLista)
                    {
                        NavegarProdutoServicoLista(barrasFornecedor, descricao, isProduto, callback, produtoXml);
                    }
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        private void NavegarProdutoServicoLista(string barrasFornecedor, string descricao, bool isProduto, Action<ProdutoServicoEmpresaDto> callback, string produtoXml)
        {
            // The list's selection is sent to callback only after it passes the same product or
            // service rule.
            var param = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>
                (
                    "ProdutoServicoListaView",
                    callback,
                    ObterValidateParameter(isProduto)
                );

            // When descricao is the XML product's own text, the search is "barcode|description",
            // for example "789|CABO", or just the description if there is no barcode. Any other
            // description is used as it is.
            var informacaoPesquisa = descricao.Equals(produtoXml) ? (string.IsNullOrEmpty(barrasFornecedor) ? descricao : $"{barrasFornecedor}|{descricao}") : descricao;

            param.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);
            param.Parametros.Add("Titulo", $"Produto do fornecedor: {produtoXml}");

            Navegar("ProdutoServicoListaView",
                    delegate { }, param.Parametros);
        }

        private ValidateParameter<ProdutoServicoEmpresaDto> ObterValidateParameter(bool isProduto)
        {
            // isProduto picks the rule that a found or selected record must pass.
            return isProduto ? ValidarProduto : ValidarServico;
        }

        private ValidateParameter<ProdutoServicoEmpresaDto> ValidarProduto
        {
            get
            {
                // Requires ProdutoServico.Produto to be exactly a ProdutoDto and not a derived
                // type, so a placeholder fails the rule. A new rule object is built on every read.
                return new ValidateParameter<ProdutoServicoEmpresaDto>(
                    p => p.ProdutoServico.Produto.IsExactlyObject<ProdutoDto>(),
                    "Selecione um cadastro do tipo 'Produto'!",
                    HorizontalAlignment.Center);
            }
        }

        private ValidateParameter<ProdutoServicoEmpresaDto> ValidarServico
        {
            get
            {
                // Same check for services: ProdutoServico.Servico must be exactly a ServicoDto.
                return new ValidateParameter<ProdutoServicoEmpresaDto>(
                    p => p.ProdutoServico.Servico.IsExactlyObject<ServicoDto>(),
                    "Selecione um cadastro do tipo 'Serviço'!",
                    HorizontalAlignment.Center);
            }
        }

        protected override async Task<RelacaoProdutoFornecedorDto>
            Persistir(IFormularioEntity formulario)
        {
            // The formulario argument is not used. The relation is rebuilt from the view model.
            var relacao = ViewModel.ObterRelacaoProdutoFornecedor();
            var dto = await _service.Canal<IRelacaoProdutoFornecedorModuleService, Task<RelacaoProdutoFornecedorDto>>(
                service => service.AtualizarAsync(relacao));

            // The user is notified after the relation is saved and before the stock update, so the
            // message appears even if the stock update fails later.
            _notificacao.MostrarNotificacao("A relação de produtos/fornecedores foi salva!");

            var relacaoEstoque = ViewModel.ObterRelacaoEstoque();
            await _service.Canal<IRelacaoProdutoFornecedorModuleService, Task<IEnumerable<EstoqueDto>>>(
                service => service.AtualizarEstoquesAsync(relacaoEstoque)).ContinueWith(task =>
                {
                    // A failed or null stock result leaves the view model's stock unchanged, and
                    // the saved relation is still returned.
                    if (task.IsFaulted) return;

                    if (task.Result.IsNotNull())
                    {
                        ViewModel.AtualizarEstoque(task.Result);
                    }
                });

            return dto;
        }

        public override void FecharView()
        {
            // The order matters: confirmation is turned off, the caller's back action runs, and
            // the shared import flag is cleared before the base close.
            DisableConfirmOnClose();
            _voltarAction?.Invoke();
            _iniciouImportacao = false;
            base.FecharView();
        }

        protected void Maximizar()
        {
            // Every call toggles each layout value between two states. PosicaoZ goes between 11
            // and 1, with any other value becoming 11. Size goes between "auto" and 902x616, row
            // and column between 0 and 1, and spans between 3 and 0. The margin is only set to 10
            // when its top is 0, so it is never toggled back.
            Resolucao.ToDo<ResolucaoBase>(resolucao =>
            {
                resolucao.PosicaoZ = resolucao.PosicaoZ == 11 ? 1 : 11;
                resolucao.Largura = resolucao.Largura == "auto" ? "902" : "auto";
                resolucao.Altura = resolucao.Altura == "auto" ? "616" : "auto";
                resolucao.Linha = resolucao.Linha == 0 ? 1 : 0;
                resolucao.Coluna = resolucao.Coluna == 0 ? 1 : 0;
                resolucao.LinhaSpan = resolucao.LinhaSpan == 3 ? 0 : 3;
                resolucao.ColunaSpan = resolucao.ColunaSpan == 3 ? 0 : 3;
                resolucao.Margem = resolucao.Margem.Top.ToInt() == 0 ? new Thickness(10) : resolucao.Margem;
            });
        }

        private void Minimizar()
        {
            // Sends the work region to IniciaisView with this form's Parameters and ignores the
            // navigation result.
            NavigationService.Region.RegionManager.Regions[Regioes.TrabalhoRegion]
                .RequestNavigate("IniciaisView", result => { }, Parameters);
        }
    }
}
