/*
 * A back-office product entry panel turns a typed code or description into an item on the order
 * panel reached through the right-hand selector. Vender handles three cases. A 13-character code
 * beginning with "2" is read as a weighing barcode, from which an internal code and a quantity are
 * extracted. Any other text is searched by description. A single match is added at once, while
 * several matches fill ListaProdutoServicoEmpresa for arrow-key selection, with BuscaAberta
 * marking the open list. Typing a new code or pressing Escape closes that list. Scale and
 * MostrarTecladoCompacto adapt the layout to the main window width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using Module = MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    #region PainelLancamentoCodigoRetaguarda

    public class PainelLancamentoCodigoRetaguarda :
        PainelLancamentoCodigo<ObservacaoSelecionadaRetaguardaEvent>
    {
        #region Campos

        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;
        /// <summary>
        /// This selector is separate from the one passed to the base class, and products are always
        /// sent to the PainelMesaConta obtained from it.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;

        #endregion

        #region Construtor

        public PainelLancamentoCodigoRetaguarda(
            IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead,
            Seletor<IPainel> seletorDireito, Seletor<IPainel> seletor,
            IEventPublisher eventPublisher,
            IRepositoryRead<ObservacaoRestaurante> observacaoRestauranteRepositoryRead,
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead) :
            base(seletor, eventPublisher, observacaoRestauranteRepositoryRead, menuRapidoRepositoryRead)
        {
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _seletorDireito = seletorDireito;
            VenderCommand = new DelegateCommand(Vender);
            ListaProdutoServicoEmpresa = new Lista<ProdutoServicoEmpresa>();
            PreviewKeyDownCommand = new DelegateCommand<KeyEventArgs>(ProcessarPreviewKey);
            // Computed once at construction from the window width: full size at 1280 or wider,
            // otherwise scaled to 0.8.
            Scale = Application.Current.MainWindow.ActualWidth >= 1280
                ? new ScaleTransform(1, 1)
                : new ScaleTransform(0.8, 0.8);
        }

        #endregion
        #region Propriedades


        public ScaleTransform Scale
        {
            get { return GetProperty(() => Scale); }
            set { SetProperty(() => Scale, value); }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Up and Down move the selection in the result list, Escape closes the search and clears
        /// the code, and all other keys are ignored.
        /// </summary>
        protected virtual void ProcessarPreviewKey(KeyEventArgs keyEventArgs)
        {
            switch (keyEventArgs.Key)
            {
                case Key.Up:
                    ListaProdutoServicoEmpresa.PosicionarNoAnterior();
                    break;
                case Key.Down:
                    ListaProdutoServicoEmpresa.PosicionarNoProximo();
                    break;
                case Key.Escape:
                    ReiniciarLista();
                    Codigo = string.Empty;
                    break;
            }
        }

        private void Vender()
        {
            try
            {
                // Either the update right or the add right on the restaurant module is enough to
                // sell.
                if (!(DadosSistema.VerificarPermissao<Module.Restaurante, Atualizar>() ||
                      DadosSistema.VerificarPermissao<Module.Restaurante, Adicionar>()))
                    return;

                // An open list with a selection takes precedence over whatever is in Codigo, and
                // choosing closes the list.
                if (BuscaAberta && ListaProdutoServicoEmpresa.PossuiItemSelecionado)
                {
                    _seletorDireito.Get<PainelMesaConta>()
                        .AdicionarItem(ListaProdutoServicoEmpresa.ItemSelecionado);
                    ReiniciarLista();
                }
                else if (string.IsNullOrEmpty(Codigo))
                {
                    DialogoFactory.MostrarDialogoConfirma("Informe o código ou a descrição!", false, HorizontalAlignment.Center);
                }
                else if
                    (Codigo.StartsWith("2") && Codigo.Length == 13)
                {
                    System.Threading.Thread.Sleep(200);
                    // The lookup filters active products of the logged-in company by the internal
                    // code extracted from the barcode, and it is waited on synchronously through
                    // Result.
                    var paginas =
                        _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.Ativo(),
                            ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(Codigo),
                            DadosSistema.EmpresaLogada.Id, string.Empty, 1, 1).Result;
                    // Exactly one match is added directly. Zero or several matches give null here,
                    // so the list path below runs. Three matches, for example, open a list of
                    // three with the first one selected.
                    var produtoServicoEmpresa = (paginas.Lista.Count() > 1) ? null : paginas.Lista.FirstOrDefault();

                    if (produtoServicoEmpresa == null)
                    {
                        ReiniciarLista();
                        var pesquisa = paginas.Lista;
                        if (pesquisa.Any())
                        {
                            ListaProdutoServicoEmpresa.Adicionar(pesquisa);
                            ListaProdutoServicoEmpresa.PosicionarNoPrimeiro();
                            BuscaAberta = true;
                        }
                        else
                        {
                            DialogoFactory.MostrarDialogoConfirma("Produto não localizado!", false, HorizontalAlignment.Center);
                        }
                    }
                    else
                    {
                        // The quantity is derived from the barcode together with the product's
                        // unit symbol and current selling price.
                        _seletorDireito.Get<PainelMesaConta>()
                            .AdicionarItemPesavel(produtoServicoEmpresa,
                                ProcessarCodigoDeBarrasService.RetornarQuantidadeDoCodigoBarras(Codigo,
                                    produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                                    produtoServicoEmpresa.Preco.PrecoVendaVigente));
                    }
                }
                else
                {
                    // Searches by the typed text for the logged-in company, sorted ascending by
                    // product description.
                    var paginas =
                        _produtoServicoRepositoryRead.FindParaMovimentacao(Codigo,
                            DadosSistema.EmpresaLogada.Id, 1, 200, MelriRa.Infrastructure.Crosscutting.Enum.SortType.Ascending,
                            x => x.ProdutoServico.Descricao);
                    var produtoServicoEmpresa = (paginas.Lista.Count() > 1) ? null : paginas.Lista.FirstOrDefault();

                    if (produtoServicoEmpresa == null)
                    {
                        ReiniciarLista();
                        var pesquisa = paginas.Lista;
                        if (pesquisa.Any())
                        {
                            ListaProdutoServicoEmpresa.Adicionar(pesquisa);
                            ListaProdutoServicoEmpresa.PosicionarNoPrimeiro();
                            BuscaAberta = true;
                        }
                        else
                        {
                            DialogoFactory.MostrarDialogoConfirma("Produto não localizado!", false, HorizontalAlignment.Center);
                        }
                    }
                    else
                    {
                        _seletorDireito.Get<PainelMesaConta>().AdicionarItem(produtoServicoEmpresa);
                    }
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                // Runs after every outcome, including the early permission return and exceptions.
                // Flipping FocoNoCodigo instead of setting it guarantees the value changes on each
                // call. OnAlterouCodigo ignores an empty code, so clearing Codigo here leaves a
                // just-opened list in place.
                Codigo = string.Empty;
                FocoNoCodigo = !FocoNoCodigo;
            }
        }

        /// <summary>
        /// Empties the results and marks the search closed, and every path that closes a search
        /// goes through here.
        /// </summary>
        private void ReiniciarLista()
        {
            ListaProdutoServicoEmpresa.Limpar();
            BuscaAberta = false;
        }


        /// <summary>
        /// Runs the same description search as Vender behind a loading indicator. The indicator is
        /// hidden in finally even when the query throws, and the exception still reaches the
        /// caller.
        /// </summary>
        protected IEnumerable<ProdutoServicoEmpresa> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                var paginas =
                    _produtoServicoRepositoryRead.FindParaMovimentacao(informacao,
                        DadosSistema.EmpresaLogada.Id, 1, 200, MelriRa.Infrastructure.Crosscutting.Enum.SortType.Ascending,
                        x => x.ProdutoServico.Descricao);

                return paginas.Lista;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        #endregion

        #region [ ListaProdutoServicoEmpresa ]
        public Lista<ProdutoServicoEmpresa> ListaProdutoServicoEmpresa
        {
            get { return GetProperty(() => ListaProdutoServicoEmpresa); }
            set { SetProperty(() => ListaProdutoServicoEmpresa, value); }
        }
        #endregion

        #region [ BuscaAberta ]
        public bool BuscaAberta
        {
            get { return GetProperty(() => BuscaAberta); }
            set { SetProperty(() => BuscaAberta, value); }
        }
        #endregion

        #region [ Codigo ]
        /// <summary>
        /// Typing a new non-empty code while a list is open discards that list, so the next Vender
        /// searches the new text instead of taking the old selection.
        /// </summary>
        public override void OnAlterouCodigo()
        {
            if (BuscaAberta && !string.IsNullOrEmpty(Codigo))
            {
                ReiniciarLista();
            }
        }
        #endregion

        #region [ VenderCommand ]
        public ICommand VenderCommand { get; set; }
        public ICommand PreviewKeyDownCommand { get; set; }

        #endregion

        #region [ FocoNoCodigo ]
        public bool FocoNoCodigo
        {
            get { return GetProperty(() => FocoNoCodigo); }
            set { SetProperty(() => FocoNoCodigo, value); }
        }
        #endregion


        /// <summary>
        /// Evaluated on each read from the current window width, with no change notification. Below
        /// 1440 pixels wide the compact keyboard is requested.
        /// </summary>
        public bool MostrarTecladoCompacto =>Application.Current.MainWindow.ActualWidth < 1440;
    }
    #endregion
}
