/*
 * Holds the condition side of a promotion: a list of products chosen by barcode and one quantity.
 * It turns them into a CondicaoDto, or fills them from an existing PromocaoScanntechDto. A product
 * is picked through ProdutoCommandParameter, which opens a selection list, validates the chosen
 * entry and stores a ProdutoDto in Produto. AdicionarProdutoCommand then wraps that product in a
 * ProdutoViewModel whose remove callback takes it back out of Produtos. ObterCondicao always emits
 * exactly one ItemDto, while ProjectedAsViewModel flattens every stored item into the single list.
 * Valid and Pendencies require at least one product and a positive quantity.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class ItemPromocaoViewModel : ViewModelValidationBase
    {
        public ItemPromocaoViewModel()
        {
            Produtos = new Lista<ProdutoViewModel>();

            AdicionarProdutoCommand = new DelegateCommand(AdicionarProduto, PodeAdicionarProduto);
        }

        #region Métodos privados

        /// <summary>
        /// The add command is available only while a product is selected.
        /// </summary>
        private bool PodeAdicionarProduto()
        {
            return HelperObject.IsNotNull(Produto);
        }

        private void AdicionarProduto()
        {
            // The callback closes over Produtos, so the product's own RemoverCommand removes this
            // exact wrapper from the list.
            Produtos.Adicionar(new ProdutoViewModel(Produto, remover =>
            {
                Produtos.Remover(remover);
            }));

            // Clearing the selection after each add means a new product must be picked before the
            // next add.
            Produto = null;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// A new parameter object is built on every read. The selection callback copies only the
        /// barcode and description from the chosen ProdutoServicoEmpresaDto.
        /// </summary>
        public ISelecaoCommandParameter ProdutoCommandParameter =>
            new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
                "ProdutoServicoListaView",
                dto =>
                {
                    Produto = new ProdutoDto
                    {
                        CodigoBarras = dto.ProdutoServico.Produto.CodigoBarras,
                        Descricao = dto.ProdutoServico.Descricao
                    };
                },
                new ValidateParameter<ProdutoServicoEmpresaDto>(x =>
                {
                    // Entries whose barcode is null or empty are refused, and the given message is
                    // shown centred.
                    return !HelperString.IsNullOrEmpty(x.ProdutoServico.Produto.CodigoBarras);
                }, "Informe um registro com código de barras!", HorizontalAlignment.Center));

        public ProdutoDto Produto
        {
            get => GetProperty(() => Produto);
            set => SetProperty(() => Produto, value);
        }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "A 'Quantidade' deve ser maior que zero.")]
        public decimal Quantidade
        {
            get => GetProperty(() => Quantidade);
            // CondicaoSufixoToText and Valid both derive from Quantidade, so they are raised here
            // to refresh bindings. For example, 1 gives "unidade dos itens", while 2 or 1.5 give
            // "unidades dos itens".
            set => SetProperty(() => Quantidade, value, () =>
            {
                RaisePropertyChanged(() => CondicaoSufixoToText);
                RaisePropertyChanged(() => Valid);
            });
        }

        public String CondicaoSufixoToText => Quantidade > 1 ? "unidades dos itens" : "unidade dos itens";

        public Lista<ProdutoViewModel> Produtos
        {
            get => GetProperty(() => Produtos);
            // Only replacing the whole list passes through this setter. Adding or removing
            // products through Adicionar and Remover does not raise Valid from here.
            set => SetProperty(() => Produtos, value, () =>
            {
                RaisePropertyChanged(() => Valid);
            });
        }

        #endregion

        #region Implementação de comandos

        public ICommand AdicionarProdutoCommand { get; set; }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// The new list holds the same ProdutoDto instances that each ProdutoViewModel returns. It
        /// does not hold copies.
        /// </summary>
        public CondicaoDto ObterCondicao()
        {
            return new CondicaoDto
            {
                Itens = new List<ItemDto>
                {
                    new ItemDto
                    {
                        Quantidade = Quantidade,
                        Produtos = new List<ProdutoDto>(Produtos.Itens.Select(x => x.ObterProduto()))
                    }
                }
            };
        }

        /// <summary>
        /// Products are appended without clearing the list first. Quantidade is overwritten once
        /// per product, so it ends as the quantity of the last item that has products. For example,
        /// items {2, three products} and {5, one product} give four products and Quantidade 5. An
        /// item with no products leaves Quantidade unchanged.
        /// </summary>
        public void ProjectedAsViewModel(PromocaoScanntechDto dto)
        {
            foreach (var item in dto.Detalhe.Condicao.Itens)
            {
                foreach (var produto in item.Produtos)
                {
                    Produtos.Adicionar(new ProdutoViewModel(new ProdutoDto
                    {
                        CodigoBarras = produto.CodigoBarras,
                        Descricao = produto.Descricao
                    }, 
                    remover =>
                    {
                        Produtos.Remover(remover);
                    }));

                    Quantidade = item.Quantidade;
                }
            }
        }

        #endregion

        #region Validação

        public override bool Valid => Produtos.Itens.Any() && Quantidade > 0;

        public override string[] Pendencies
        {
            get
            {
                // When both rules hold there is nothing to report, so an empty array is returned
                // early.
                if (Valid)
                    return new string[0];

                var pendencies = new List<string>();

                if (!Produtos.Itens.Any())
                    pendencies.Add("É obrigatório ter pelo menos um produto.");

                if (Quantidade <= 0)
                    pendencies.Add("A 'Quantidade' é obrigatória.");

                return pendencies.ToArray();
            }
        }

        #endregion
    }
}
