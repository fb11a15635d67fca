/*
 * Edits the list of add-on items shared by one or more menu items. The constructor merges their
 * existing add-ons into one ordered list and reads the minimum and maximum from the first menu
 * item. New entries come from the product selection callback and from AdicionarCommand, and the
 * move and remove commands reorder or drop them. Gravar writes order numbers, the list and the
 * limits back to every menu item's Dto. The form fields ProdutoEmpresa, DescricaoTela and the two
 * quantities hold the entry being built and are cleared after each add.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class AdicionaisFichaViewModel : ViewModelValidationBase
    {
        #region Private Field

        /// <summary>
        /// Menu items being edited; the constructor reads their initial add-ons and limits from
        /// them, and Gravar writes the result back to them.
        /// </summary>
        private readonly IEnumerable<ItemCardapioViewModel> _itens;

        #endregion

        #region Construtor

        /// <summary>
        /// Expects at least one item, since Minimo and Maximo are read from the first one's Dto;
        /// the commands are created before Itens is assigned, which is why their CanExecute checks
        /// test Itens for null.
        /// </summary>
        public AdicionaisFichaViewModel(IEnumerable<ItemCardapioViewModel> itens)
        {
            _itens = itens;
            //Inicializar as propriedades de commands
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            MoverParaCimaCommand = new DelegateCommand(() => Itens.MoverParaCima(), () => Itens.IsNotNull() && Itens.PodeMoverParaCima());
            MoverParaBaixoCommand = new DelegateCommand(() => Itens.MoverParaBaixo(), () => Itens.IsNotNull() && Itens.PodeMoverParaBaixo());
            RemoverItemCommand = new DelegateCommand<ItemAdicionalDto>(RemoverItem);
            CopiarProdutoEmpresaReferenciaItemCommand = new AsyncCommand<ItemAdicionalDto>(CopiarProdutoEmpresaReferenciaItem, (x) => true);
            Itens = new Lista<ItemAdicionalDto>();
            // Add-ons from all menu items are merged, and for each ProdutoEmpresaReferencia only
            // the first occurrence in source order is kept before sorting by Ordem; e.g. item A
            // with X (Ordem 2) and Y (Ordem 1), plus item B with X (Ordem 1), yields Y then A's X.
            Itens.Adicionar(itens.SelectMany(x => x.Dto.Adicionais).GroupBy(x => x.ProdutoEmpresaReferencia).Select(g => g.FirstOrDefault()).OrderBy(x => x.Ordem));
            Itens.PosicionarNoPrimeiro();
            Minimo = _itens.FirstOrDefault().Dto.MinimoAdicional;//Minimo vem da tabbela Cardapio
            // A stored maximum of 0 becomes 1, while any other value passes through unchanged.
            Maximo = _itens.FirstOrDefault().Dto.MaximoAdicional.Equals(0) ? 1 : _itens.FirstOrDefault().Dto.MaximoAdicional;//Maximo vem da tabela Cardapio
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Builds the new add-on from the form fields and appends it, then clears the fields so
        /// PodeAdicionar turns false until another product and description are chosen.
        /// </summary>
        private void Adicionar()
        {
            //Adicionar na tabela ItemAdicional
            Itens.Adicionar(new ItemAdicionalDto()
            {
                ProdutoEmpresaReferencia = ProdutoEmpresa.Id,
                DescricaoTela = DescricaoTela,
                QuantidadeMinima = QuantidadeMinima,
                QuantidadeMaxima = QuantidadeMaxima,
            });
            DescricaoTela = string.Empty;
            ProdutoEmpresa = null;
            QuantidadeMinima = decimal.Zero;
            QuantidadeMaxima = decimal.Zero;
            // The list reference is unchanged by the append, so bindings on Itens are told of the
            // change explicitly.
            RaisePropertyChanged(() => Itens);
            // Flipping the flag instead of setting it to true makes the value change on every
            // call, so a property change is raised each time.
            FocoNaBuscaProduto = !FocoNaBuscaProduto;
        }

        /// <summary>
        /// CanExecute for AdicionarCommand: needs a non-blank description and a selected product.
        /// </summary>
        private bool PodeAdicionar() => !string.IsNullOrWhiteSpace(DescricaoTela) && ProdutoEmpresa.IsNotNull();

        private void RemoverItem(ItemAdicionalDto obj)
        {
            Itens.Remover(obj);
            RaisePropertyChanged(() => Itens);
        }

        /// <summary>
        /// Runs on a task, but the whole body, including the service lookup by
        /// ProdutoEmpresaReferencia, executes inside ThreadPrincipal.Executar; the first match's
        /// product description is put on the clipboard.
        /// </summary>
        private Task CopiarProdutoEmpresaReferenciaItem(ItemAdicionalDto obj)
        {
            return Task.Factory.StartNew(() =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    ProdutoServicoEmpresaDto produtoServicoEmpresa = DadosSistema.GetService().Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>((service) => service.ObterProdutoServicoEmpresaPorId(new string[] { obj.ProdutoEmpresaReferencia })).FirstOrDefault();
                    try
                    {
                        if (produtoServicoEmpresa.IsNotNull())
                            System.Windows.Clipboard.SetText(produtoServicoEmpresa.ProdutoServico.Descricao);
                    }
                    catch (Exception)
                    {
                        // If SetText throws, SetDataObject is tried with the same text; a second
                        // failure is ignored, and nothing is copied when no product was found.
                        try
                        {
                            if (produtoServicoEmpresa.IsNotNull())
                                System.Windows.Clipboard.SetDataObject(produtoServicoEmpresa.ProdutoServico.Descricao);
                        }
                        catch (Exception) { }
                    }
                });
            });
        }

        #endregion

        #region Propriedades

        [Valid]
        public Lista<ItemAdicionalDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }
        public ProdutoServicoEmpresaDto ProdutoEmpresa
        {
            get { return GetProperty(() => ProdutoEmpresa); }
            set { SetProperty(() => ProdutoEmpresa, value); }
        }
        public string DescricaoTela
        {
            get { return GetProperty(() => DescricaoTela); }
            set { SetProperty(() => DescricaoTela, value); }
        }
        public decimal QuantidadeMinima
        {
            get { return GetProperty(() => QuantidadeMinima); }
            set { SetProperty(() => QuantidadeMinima, value); }
        }
        public decimal QuantidadeMaxima
        {
            get { return GetProperty(() => QuantidadeMaxima); }
            set { SetProperty(() => QuantidadeMaxima, value); }
        }
        /// <summary>
        /// Minimum and maximum add-on counts for the menu items, edited here and applied to all of
        /// them by Gravar.
        /// </summary>
        public int Minimo
        {
            get { return GetProperty(() => Minimo); }
            set { SetProperty(() => Minimo, value); }
        }
        public int Maximo
        {
            get { return GetProperty(() => Maximo); }
            set { SetProperty(() => Maximo, value); }
        }

        /// <summary>
        /// Parameter for opening ProdutoServicoListaView, whose callback handles the chosen
        /// products: with more than one, each valid product is appended directly, and with a single
        /// one, it only fills the form for AdicionarCommand.
        /// </summary>
        public virtual SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>> ProdutoServicoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>("ProdutoServicoListaView",
                    produtosServicos =>
                    {
                        if (produtosServicos.Count() > 1)
                        {
                            Lista<ItemAdicionalDto> lista = new Lista<ItemAdicionalDto>();
                            foreach (var produtoServicoDto in produtosServicos)
                            {
                                // Each rule throws, so a failing product is skipped and its
                                // message shown while the loop continues with the rest.
                                try
                                {
                                    if (produtoServicoDto.ProdutoServico.Tipo.Equals(TipoProdutoServico.Combustivel))
                                        throw new Exception("Selecione um produto que não seja do tipo 'Combustível'!");
                                    // The stock rule applies only when ProdutoEmpresa is not the
                                    // ProdutoEmpresaDtoNull object.
                                    if (!produtoServicoDto.ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>() && !produtoServicoDto.ProdutoEmpresa.To<ProdutoEmpresaDto>().Estoque.IsNormal)
                                        throw new Exception("Selecione um produto com estoque do tipo 'Normal'!");
                                    if (!produtoServicoDto.Vendavel)
                                        throw new Exception("Selecione um produto 'Vendável'!");
                                    // Entries take the full product description and the current
                                    // QuantidadeMinima and QuantidadeMaxima form values.
                                    lista.Adicionar(new ItemAdicionalDto()
                                    {
                                        ProdutoEmpresaReferencia = produtoServicoDto.Id,
                                        DescricaoTela = produtoServicoDto.ProdutoServico.Descricao,
                                        QuantidadeMinima = QuantidadeMinima,
                                        QuantidadeMaxima = QuantidadeMaxima
                                    });
                                }
                                catch (Exception exceptino)
                                {
                                    HelperException.ShowLastException(exceptino, string.Empty);
                                }
                            }
                            // Valid products are added in one call after the loop, and the form is
                            // then cleared as in Adicionar.
                            Itens.Adicionar(lista.Itens);
                            DescricaoTela = string.Empty;
                            ProdutoEmpresa = null;
                            QuantidadeMinima = decimal.Zero;
                            QuantidadeMaxima = decimal.Zero;
                            RaisePropertyChanged(() => Itens);
                            FocoNaBuscaProduto = !FocoNaBuscaProduto;
                        }
                        else
                        {
                            // Same three rules in the same order, but a failure is shown as a
                            // dialog and nothing is selected.
                            if (produtosServicos.FirstOrDefault().ProdutoServico.Tipo.Equals(TipoProdutoServico.Combustivel))
                                DialogoFactory.MostrarDialogoConfirma("Selecione um produto que não seja do tipo 'Combustível'!");
                            else if (!produtosServicos.FirstOrDefault().ProdutoEmpresa.Is<ProdutoEmpresaDtoNull>() && !produtosServicos.FirstOrDefault().ProdutoEmpresa.To<ProdutoEmpresaDto>().Estoque.IsNormal)
                                DialogoFactory.MostrarDialogoConfirma("Selecione um produto com estoque do tipo 'Normal'!");
                            else if (!produtosServicos.FirstOrDefault().Vendavel)
                                DialogoFactory.MostrarDialogoConfirma("Selecione um produto 'Vendável'!");
                            else
                            {
                                ProdutoEmpresa = produtosServicos.FirstOrDefault();
                                // The description goes through HelperString.CopiarTexto with 190
                                // before becoming the editable DescricaoTela, and focus then moves
                                // to that field.
                                DescricaoTela = HelperString.CopiarTexto(ProdutoEmpresa.ProdutoServico.Descricao, 190);
                                FocoNaDescricaoTela = !FocoNaDescricaoTela;
                            }
                        }
                    }, true);
            }
        }
        public bool FocoNaDescricaoTela
        {
            get { return GetProperty(() => FocoNaDescricaoTela); }
            set { SetProperty(() => FocoNaDescricaoTela, value); }
        }
        public bool FocoNaBuscaProduto
        {
            get { return GetProperty(() => FocoNaBuscaProduto); }
            set { SetProperty(() => FocoNaBuscaProduto, value); }
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Numbers entries from their list position, e.g. three entries get Ordem 1, 2 and 3, then
        /// gives every menu item the same add-on list and the same Minimo and Maximo.
        /// </summary>
        public void Gravar()
        {
            //Dar a ordem dos itens
            foreach (var item in Itens.Itens)
                item.Ordem = Itens.Indice(item) + 1;

            //Atualizar entidade itemCardapio
            foreach (var itemCardapio in _itens)
            {
                itemCardapio.Dto.Adicionais = Itens.Itens.ToListEmptyWhenNull();
                itemCardapio.Dto.MinimoAdicional = Minimo;
                itemCardapio.Dto.MaximoAdicional = Maximo;
            }
        }

        #endregion

        #region Commands

        public ICommand AdicionarCommand { get; set; }
        public ICommand MoverParaCimaCommand { get; set; }
        public ICommand MoverParaBaixoCommand { get; set; }
        public ICommand RemoverItemCommand { get; set; }
        public ICommand CopiarProdutoEmpresaReferenciaItemCommand { get; set; }

        #endregion

        #region Overrido

        public override void Dispose()
        {
            // The add-on list is disposed before the base class.
            Itens.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
