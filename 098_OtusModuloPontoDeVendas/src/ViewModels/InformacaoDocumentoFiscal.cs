/*
 * View model for the sale-entry box of a point-of-sale screen: it reads what is typed or scanned,
 * looks up sellable products or services, and sells the match or a kit, or selects a fuel
 * dispense. Typing fires the base search, whose results fill ListaProdutoServico; the grid shows
 * them when BuscaAberta is set. Enter routes through ProcessarEnterAsync. That method either takes
 * the grid selection or resolves the text as a labelled code, a dispense reference or a direct
 * search, and then calls Vender. Limpar resets the text, list and search flags after every
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.CadastrosDto;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System.Threading.Tasks;
using System.IO;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoDocumentoFiscal : InformacaoBusca<ItemDocumentoFiscal, ProdutoServicoLocal>
    {
        #region Fields

        /// <summary>
        /// Owning panel; it supplies the session, repositories and panel selectors used for
        /// searches, permissions, kits and fuel dispenses.
        /// </summary>
        private readonly PainelDocumentoFiscal _painel;
        /// <summary>
        /// True only while a "not found" dialog is open, so search results arriving then do not
        /// reopen the grid.
        /// </summary>
        private bool _erro;
        /// <summary>
        /// Set by PageDown; keeps the grid open and lifts the three-letter minimum until the next
        /// sale or clear.
        /// </summary>
        private bool _buscaAbertaManualmente;
        /// <summary>
        /// Toggle for PageUp: true means the grid is currently in alphabetical order rather than
        /// prefix-match order.
        /// </summary>
        private bool _ordenouPorDescricao;

        #endregion

        #region Constructors

        public InformacaoDocumentoFiscal(PainelDocumentoFiscal painel)
            : base(painel)
        {
            _painel = painel;

            // The left caption is blanked while the document is in the DocumentoFiscalFechado
            // state and shows the discount/surcharge hint otherwise.
            _painel.WhenEstadoDocumentoFiscalChangedEvent.Subscribe(a => DescricaoEsquerda = a is DocumentoFiscalFechado ? string.Empty : "Valor -/+ (Desconto/Acréscimo)");

            ListaProdutoServico = new Lista<ProdutoServicoLocal>();

            PesquisouEvent += OnPesquisouEvent;
            LimpouEvent += OnLimpouEvent;
            LimpouBuscaEvent += OnLimpouBuscaEvent;

            // Chosen once at construction: 600 when the main window is at least 1280 wide, else
            // 410; later resizes do not change it.
            Width = Application.Current.MainWindow.ActualWidth >= 1280 ? 600 : 410;

            // Clicking or binding to this command runs the same path as pressing Enter.
            VenderSelecionadoCommand = new AsyncCommand(ProcessarEnterAsync);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Replaces the grid contents with the new results and selects the first one. The grid
        /// opens unless an error dialog is up.
        /// </summary>
        private void OnPesquisouEvent(object sender, IEnumerable<ProdutoServicoLocal> listaProdutoServico)
        {
            ListaProdutoServico.Limpar();
            ListaProdutoServico.Adicionar(listaProdutoServico);
            ListaProdutoServico.PosicionarNoPrimeiro();
            BuscaAberta = !_erro;
        }

        private void OnLimpouEvent(object sender, EventArgs eventArgs)
        {
            Limpar();
        }

        /// <summary>
        /// Only letters count, so "12ab" (two letters) does not trigger a search, while "abc" does.
        /// A null from RetornarSomenteLetras compares as false.
        /// </summary>
        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            //Mostra a grid quando tem 3 caracteres, ou quando a busca é aberta manualmente
            return _buscaAbertaManualmente || HelperString.RetornarSomenteLetras(texto)?.Length >= 3;
        }

        /// <summary>
        /// When the search text is cleared, the grid stays open only if PageDown opened it.
        /// </summary>
        private void OnLimpouBuscaEvent(object sender, EventArgs eventArgs)
        {
            ListaProdutoServico.Limpar();
            BuscaAberta = _buscaAbertaManualmente;
        }

        #endregion

        #region Methods

        protected override void ProcessarPreviewKey(KeyEventArgs keyEventArgs)
        {
            base.ProcessarPreviewKey(keyEventArgs);

            switch (keyEventArgs.Key)
            {
                // PageUp alternates the grid order. The first press sorts alphabetically by
                // DescricaoEMarca, and the next restores the default order with descriptions
                // starting with the search text first. The items are copied before the list is
                // cleared, because clearing would empty the source being sorted.
                case Key.Prior:
                    keyEventArgs.Handled = true;
                    if (_ordenouPorDescricao)
                    {
                        var listaAux = new ObservableCollection<ProdutoServicoLocal>();
                        listaAux.AddRange(ListaProdutoServico.Itens);
                        ListaProdutoServico.Limpar();
                        ListaProdutoServico.AdicionarSemPosicionar(listaAux.OrderByDescending(a => a.Descricao.ToLower().StartsWith(TextoPesquisa.ToLower())));
                        _ordenouPorDescricao = false;
                    }
                    else
                    {
                        var listaAux = new ObservableCollection<ProdutoServicoLocal>();
                        listaAux.AddRange(ListaProdutoServico.Itens);
                        ListaProdutoServico.Limpar();
                        ListaProdutoServico.AdicionarSemPosicionar(listaAux.OrderBy(x => x.DescricaoEMarca));
                        _ordenouPorDescricao = true;
                    }
                    ListaProdutoServico.PosicionarNoPrimeiro();
                    break;
                // PageDown opens the grid even with fewer than three letters typed.
                case Key.Next:
                    BuscaAberta = true;
                    _buscaAbertaManualmente = true;
                    break;
            }
        }

        protected override async void ProcessarKey(KeyEventArgs keyEventArgs)
        {
            base.ProcessarKey(keyEventArgs);

            switch (keyEventArgs.Key)
            {
                case Key.Return:
                    await ProcessarEnterAsync();
                    break;
                case Key.OemPlus:
                    keyEventArgs.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Works from copies of the search text, raw text and quantity, because base.Limpar below
        /// clears them before the lookup finishes.
        /// </summary>
        private async Task ProcessarEnterAsync()
        {
            // Runs before the blank check, so empty entries are logged too when logging is
            // enabled.
            GravarLog(TextoPesquisa);

            if (string.IsNullOrWhiteSpace(TextoPesquisa))
            {
                return;
            }

            var textoPesquisa = TextoPesquisa;
            var textoBalanca = Texto;
            var quantidadeInformada = Quantidade;

            base.Limpar();

            ProdutoServicoLocal produtoServicoLocal;
            if (BuscaAberta)
            {
                produtoServicoLocal = ListaProdutoServico?.ItemSelecionado;
                // Without the permission to sell from the search grid, the selection is discarded
                // and the entry ends as "not found".
                if (_painel.SessaoService.VerificarPermissao<PontoDeVenda, PermitirVendaDeItemAtravesDaPesquisa>() == null)
                    produtoServicoLocal = null;
                BuscaAberta = false;
                _ordenouPorDescricao = false;
                _buscaAbertaManualmente = false;
            }
            else
            {
                // A 13-character code starting with "2" is split by ProcessarCodigoDeBarrasService
                // into an internal code and a quantity. The code is tried first as a product and
                // then as a kit, and the "not found" dialog appears only if both fail.
                if (textoPesquisa.StartsWith("2") && textoPesquisa.Length == 13)
                {
                    Thread.Sleep(200);
                    var codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(textoPesquisa);
                    var resultado = await PesquisarAsync(codigoInterno);
                    var produtoLocal = resultado.Resultados.FirstOrDefault();
                    if (produtoLocal.IsNotNull())
                    {
                        produtoLocal?.Vender(ProcessarCodigoDeBarrasService.RetornarQuantidadeDoCodigoBarras(textoPesquisa, produtoLocal.Unidade, produtoLocal.Preco), true);
                        Limpar();
                        return;
                    }

                    if (LancouKit(textoPesquisa, codigoInterno))
                    {
                        Limpar();
                        return;
                    }

                    NaoLocalizado();
                    return;
                }
                // At fuel stations, a 13-character code starting with "AB" is matched against the
                // dispenses listed in the left panel by CodigoReferencia; a match is selected and
                // imported instead of selling a product.
                if (DadosSistema.IsPostoCombustivel && textoPesquisa.StartsWith("AB") && textoPesquisa.Length == 13)
                {
                    var painelEsquerdoPosto = _painel.SeletorEsquerdo.Get<PainelEsquerdoPosto>();

                    var abastecimentoViewModel = painelEsquerdoPosto?.Lista?.Itens?.FirstOrDefault(x => x.Abastecimento?.CodigoReferencia?.Equals(textoPesquisa) == true);
                    if (abastecimentoViewModel.IsNotNull())
                    {
                        abastecimentoViewModel.Selecionar();
                        await _painel.SeletorEsquerdo.Get<PainelEsquerdoPosto>().ImportarAbastecimentos();
                        return;
                    }

                    AbastecimentoNaoLocalizado();
                    return;
                }

                // PesquisarAsync returns at most one item, so only the first match on the direct
                // search is sold.
                var pesquisa = await PesquisarAsync(textoPesquisa);
                produtoServicoLocal = pesquisa.Resultados.FirstOrDefault();
            }

            if (produtoServicoLocal.IsNotNull())
            {
                // For a weighable product typed as "quantity*code", the typed quantity is sold as
                // is. Otherwise CapturouPeso is passed and alternative barcodes may scale the
                // quantity.
                if (produtoServicoLocal.Pesavel && textoBalanca.Contains("*"))
                    produtoServicoLocal.Vender(quantidadeInformada, true);
                else
                {
                    produtoServicoLocal.ToDo<ProdutoLocal>(a =>
                    {
                        var listaCodigoBarrasAlternativo = a.ProdutoEmpresa.Produto.CodigosBarrasAlternativos.ToListEmptyWhenNull();
                        // If the scanned text equals an alternative barcode, ignoring case, the
                        // quantity is multiplied by that barcode's FatorConversaoVenda; e.g.
                        // quantity 2 with factor 12 sells 24.
                        quantidadeInformada = listaCodigoBarrasAlternativo.Any(x => x.CodigoBarras.ToLower().Equals(textoPesquisa.ToLower()))
                            ? quantidadeInformada * (decimal)listaCodigoBarrasAlternativo.Where(x => x.CodigoBarras.ToLower().Equals(textoPesquisa.ToLower())).FirstOrDefault().FatorConversaoVenda
                            : quantidadeInformada;
                    });

                    produtoServicoLocal.Vender(quantidadeInformada, CapturouPeso);
                }
                Limpar();
                return;
            }
            NaoLocalizado();
        }

        public ICommand VenderSelecionadoCommand { get; }

        #region Busca produto e cria log
        /// <summary>
        /// Appends the entry to LogBalanca.txt in the application folder only when that file
        /// already exists, so creating the file switches logging on.
        /// </summary>
        public void GravarLog(String informacao)
        {
            //verificação se a configuração estar ativa e autoriza o registro em
            //log dos itens lançados para venda
            string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogBalanca.txt");

            if (!File.Exists(arquivo)) { return; }

                using (StreamWriter outputFile = new StreamWriter(arquivo, true))
                {
                    outputFile.WriteLine(informacao);
                  outputFile.Close();
                }

        }
        #endregion

        /// <summary>
        /// Returns true whenever the code belongs to a kit, even if a dialog then rejects it, so
        /// the caller does not also show "not found". False means no internal code, no kit panel or
        /// no kit for this company.
        /// </summary>
        private bool LancouKit(string codigoBarras, string codigoInterno)
        {
            if (string.IsNullOrWhiteSpace(codigoInterno))
            {
                return false;
            }

            var painelBuscaKit = _painel.Seletor.Get<PainelBuscaKit>();
            if (HelperObject.IsNull(painelBuscaKit))
            {
                return false;
            }

            var empresaId = _painel.SessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Id;
            var kit = painelBuscaKit.KitRepositoryRead.ObterPorCodigoInterno(codigoInterno, empresaId);

            if (HelperObject.IsNull(kit))
            {
                return false;
            }

            if (!painelBuscaKit.ComposicaoDisponivel(kit))
            {
                DialogoFactory.MostrarDialogoConfirma("Kit não importado: um dos produtos da composição não está disponível nesta empresa.", true, HorizontalAlignment.Center);
                return true;
            }

            // The kit count is derived from the label and the kit price; if it cannot be derived,
            // nothing is expanded.
            if (!ProcessarCodigoDeBarrasService.TentarObterQuantidadeDeKit(codigoBarras, painelBuscaKit.ObterPreco(kit), out decimal quantidadeKits))
            {
                DialogoFactory.MostrarDialogoConfirma("Não foi possível determinar a quantidade de kits pela etiqueta. Gere novamente o arquivo para a balança e repita a leitura.", true, HorizontalAlignment.Center);
                return true;
            }

            painelBuscaKit.ExpandirKit(kit, quantidadeKits);
            return true;
        }

        private void NaoLocalizado()
        {
            // The flag is raised only for the dialog's duration; Limpar then resets the entry.
            _erro = true;
            DialogoFactory.MostrarDialogoConfirma("Produto não localizado", true, HorizontalAlignment.Center);
            _erro = false;
            Limpar();
        }

        private void AbastecimentoNaoLocalizado()
        {
            _erro = true;
            DialogoFactory.MostrarDialogoConfirma("Abastecimento não localizado", true, HorizontalAlignment.Center);
            _erro = false;
            Limpar();
        }

        /// <summary>
        /// Exact lookup for Enter: it requests page 1 with size 1 among active items for the
        /// company and price table. An empty ObjectId is sent when no price table is set. The
        /// loader is hidden in finally, even when the query throws.
        /// </summary>
        protected async Task<ResultadoPesquisa<ProdutoServicoLocal>> PesquisarAsync(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                var perfilEmpresa = _painel.SessaoService.Sessao.Perfis.ItemSelecionado;
                var idTabelaPreco = _painel.Seletor.Get<PainelDocumentoFiscal>().TabelaPrecoLocal?.Id ?? MongoDB.Bson.ObjectId.Empty;
                var pagina = await _painel.ProdutoServicoEmpresaRepositoryRead.Find(MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoSpecifications.Ativo(),
                    informacao, perfilEmpresa.Empresa.Id, idTabelaPreco.ToString(), 1, 1);
                return RetornarResultadoPesquisa(informacao, pagina, perfilEmpresa, idTabelaPreco);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Turns a repository page into sellable local items, keeping only Vendavel entries and
        /// putting descriptions that start with the search text first.
        /// </summary>
        private ResultadoPesquisa<ProdutoServicoLocal> RetornarResultadoPesquisa(string informacao, MelriRa.Infrastructure.Data.Core.Interfaces.IPage<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> pagina, Infraestrutura.Models.Sessoes.PerfilEmpresaSessao perfilEmpresa, MongoDB.Bson.ObjectId idTabelaPreco, bool executarFiltroSomenteItensComQuantidadeSaldoPositiva = false)
        {
            IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> listaPaginada = pagina.Lista;

            // Applies only when the caller asks and the configuration is on. Because && binds
            // tighter than ||, services always pass and products pass only with QuantidadeSaldo
            // above zero.
            if (executarFiltroSomenteItensComQuantidadeSaldoPositiva &&
                DadosSistema.ConfiguracaoDto.Saida.MostrarSomenteItensComQuantidadeSaldoPositiva.Valor)
            {
                listaPaginada = pagina.Lista
                    .Where(x => x.Is<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos.ServicoEmpresa>()
                    || x.Is<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa>()
                    && x.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa>().Estoque.QuantidadeSaldo > 0);
            }

            return new ResultadoPesquisa<ProdutoServicoLocal>(listaPaginada.Where(x => x.Vendavel)
                .Select(x => FluentFactory<ProdutoServicoLocalFactory>.Init().ComSeletor(_painel.Seletor)
                    .ComInformacaoPesquisa(informacao)
                    .ComPermissaoEstoqueNegativo(perfilEmpresa.Configuracao.PermitirEstoqueNegativo)
                    .ComProdutoServicoEmpresa(x.SetarTabelaPreco(idTabelaPreco)).Criar())
                .OrderByDescending(a => a.Descricao.ToLower().StartsWith(informacao.ToLower())));
        }

        /// <summary>
        /// Synchronous grid search: it reads pages of 300 until at least 300 sellable items are
        /// gathered, a page comes back short, or 10 pages are read.
        /// </summary>
        protected override ResultadoPesquisa<ProdutoServicoLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                var perfilEmpresa = _painel.SessaoService.Sessao.Perfis.ItemSelecionado;
                var idTabelaPreco = _painel.Seletor.Get<PainelDocumentoFiscal>().TabelaPrecoLocal?.Id ?? MongoDB.Bson.ObjectId.Empty;
                List<ProdutoServicoLocal> lista = new List<ProdutoServicoLocal>();
                for (short numeroPagina = 1; numeroPagina <= 10; numeroPagina++)
                {
                    var pagina = _painel.ProdutoServicoEmpresaRepositoryRead.Find(MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoSpecifications.Ativo(),
                    informacao, perfilEmpresa.Empresa.Id, idTabelaPreco.ToString(), numeroPagina, 300).Result;
                    lista.AddRange(RetornarResultadoPesquisa(informacao, pagina, perfilEmpresa, idTabelaPreco, true).Resultados);
                    // Example: page 1 holds 300 raw items but only 120 remain after filtering, so
                    // page 2 is read; it holds 250, which is short, so the loop stops with the
                    // items kept from both pages.
                    if (lista.Count >= 300 || pagina.Lista.Count() < 300)
                        break;
                }
                // Re-sorts the gathered pages together so prefix matches come first, then caps the
                // list at 300.
                return new ResultadoPesquisa<ProdutoServicoLocal>(lista.OrderByDescending(a => a.Descricao.ToLower().StartsWith(informacao.ToLower())).Take(300).ToList());
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// For "3*789" the search text is taken from after the first '*' (start index 2), and the
        /// part before it is the quantity; text without '*' is used whole.
        /// </summary>
        protected override string TextoPesquisa => Texto.IsNotNull() && Texto.Contains("*")
            ? Texto.CopiarTexto(Texto.IndexOf('*') + 1, Texto.Length - Texto.IndexOf('*')) : Texto;

        /// <summary>
        /// While the grid is open, the arrow keys move the grid selection instead of the base
        /// behaviour.
        /// </summary>
        protected override void PosicionarNoAnterior()
        {
            if (!BuscaAberta)
            {
                base.PosicionarNoAnterior();
                return;
            }
            ListaProdutoServico.PosicionarNoAnterior();
        }

        protected override void PosicionarNoProximo()
        {
            if (!BuscaAberta)
            {
                base.PosicionarNoProximo();
                return;
            }
            ListaProdutoServico.PosicionarNoProximo();
        }

        #endregion

        #region Properties

        public bool BuscaAberta { get => GetProperty(() => BuscaAberta); protected set => SetProperty(() => BuscaAberta, value); }

        public Lista<ProdutoServicoLocal> ListaProdutoServico { get; protected set; }

        /// <summary>
        /// True when the raw text contains '%'.
        /// </summary>
        public bool DescontoAcrescimoPercentual => Texto.Contains("%");

        #endregion

        /// <summary>
        /// Full reset after a sale or error: it clears the entry, empties the grid, closes it and
        /// drops the sort, manual-open and weight flags.
        /// </summary>
        public override void Limpar()
        {
            base.Limpar();
            ListaProdutoServico.Limpar();
            BuscaAberta = false;
            _ordenouPorDescricao = false;
            _buscaAbertaManualmente = false;
            CapturouPeso = false;
        }

        /// <summary>
        /// Clears only the base entry, leaving the grid, its flags and CapturouPeso as they are.
        /// </summary>
        public void LimparInformacao()
        {
            base.Limpar();
        }

        public double Width { get => GetProperty(() => Width); set => SetProperty(() => Width, value); }

        public override string DescricaoEsquerda { get => GetProperty(() => DescricaoEsquerda); set => SetProperty(() => DescricaoEsquerda, value); }

        public override string DescricaoDireita => "Quantidade * Código, Barras ou Descrição";

        /// <summary>
        /// When no '*' quantity applies, this is passed to Vender; it is reset to false by Limpar.
        /// </summary>
        public bool CapturouPeso { get; set; }
    }
}
