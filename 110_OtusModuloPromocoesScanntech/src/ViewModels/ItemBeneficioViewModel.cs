/*
 * Edits the benefit side of a promotion: a list of products chosen from the product-service list,
 * plus a quantity. A product picked through ProdutoCommandParameter lands in Produto. The add
 * command moves it into Produtos and clears Produto. ObterBeneficio turns the list and the
 * quantity into a BeneficioDto with a single item. ProjectedAsViewModel fills the list from an
 * existing DTO, and validation depends on whether the quantity is shown.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System.Windows.Input;
using System.Windows;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class ItemBeneficioViewModel : ViewModelValidationBase
    {
        public ItemBeneficioViewModel()
        {
            Produtos = new Lista<ProdutoViewModel>();
            // The command can run only while a product is waiting in Produto.
            AdicionarProdutoCommand = new DelegateCommand(AdicionarProduto, PodeAdicionarProduto);
        }
        #region CommandParameters
        private bool PodeAdicionarProduto() =>
            HelperObject.IsNotNull(Produto);

        private void AdicionarProduto()
        {
            // Each entry gets a callback that removes it from Produtos, so a row can delete
            // itself.
            Produtos.Adicionar(new ProdutoViewModel(Produto, x => Produtos.Remover(x)));
            Produto = null;
        }
        public ISelecaoCommandParameter ProdutoCommandParameter
        {
            get
            {
                // Opens the view named ProdutoServicoListaView. A chosen record without a bar code
                // is rejected with a centred message; otherwise only its bar code and description
                // are kept in Produto.
                return new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
                    "ProdutoServicoListaView",
                    (dto) => Produto = new ProdutoDto
                    {
                        CodigoBarras = dto.ProdutoServico.Produto.CodigoBarras,
                        Descricao = dto.ProdutoServico.Descricao
                    },
                    new ValidateParameter<ProdutoServicoEmpresaDto>(x => !HelperString.IsNullOrEmpty(x.ProdutoServico.Produto.CodigoBarras),
                    "Informe um registro com código de barras!", horizontalAlignment: HorizontalAlignment.Center));
            }
        }
        #endregion

        public ProdutoDto Produto { get => GetProperty(() => Produto); set => SetProperty(() => Produto, value); }
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "A 'Quantidade' deve ser maior que zero.")]
        public decimal Quantidade { get => GetProperty(() => Quantidade); set => SetProperty(() => Quantidade, value, () => RaisePropertyChanged(() => Valid)); }
        /// <summary>
        /// This property raises no change notice. Its default is Visible, so the quantity rule
        /// applies until SetarQuantidadeVisivel sets something else.
        /// </summary>
        public Visibility QuantidadeVisivel { get; set; }
        public void SetarQuantidadeVisivel(Visibility visivel)
        {
            QuantidadeVisivel = visivel;
        }
        public Lista<ProdutoViewModel> Produtos { get => GetProperty(() => Produtos); set => SetProperty(() => Produtos, value, () => RaisePropertyChanged(() => Valid)); }

        public BeneficioDto ObterBeneficio()
        {
            return new BeneficioDto
            {
                Itens = new List<ItemDto>
                {
                    new ItemDto
                    {
                        // A zero quantity is sent as one: 0 becomes 1, while 3 stays 3.
                        Quantidade = Quantidade == decimal.Zero ? decimal.One : Quantidade,
                        Produtos = new List<ProdutoDto>(Produtos.Itens.Select(x => x.ObterProduto()))
                    }
                }
            };
        }

        #region Commands
        public ICommand AdicionarProdutoCommand { get; set; }
        #endregion

        public void ProjectedAsViewModel(PromocaoScanntechDto dto)
        {
            // The products of every benefit item are appended to Produtos without clearing it.
            // Quantidade takes the value of each item that has products, so the last such item
            // wins: items {2, one product} and {5, two products} give three products and a
            // quantity of 5.
            foreach (var item in dto.Detalhe.Beneficio.Itens)
                foreach (var produto in item.Produtos)
                {
                    Produtos.Adicionar(new ProdutoViewModel(new ProdutoDto { CodigoBarras = produto.CodigoBarras, Descricao = produto.Descricao }, x => Produtos.Remover(x)));
                    Quantidade = item.Quantidade;
                }
        }

        #region Validation
        /// <summary>
        /// Valid needs at least one product, and also a positive quantity unless the quantity is
        /// collapsed.
        /// </summary>
        public override bool Valid => Produtos.Itens.Any() && (Quantidade > decimal.Zero || QuantidadeVisivel == Visibility.Collapsed);
        public override string[] Pendencies
        {
            get
            {
                if (Valid)
                    return Array.Empty<string>();

                var listaPendencia = new List<string>();
                if (!Produtos.Itens.Any())
                    listaPendencia.Add("É obrigatório ter pelo menos um produto.");
                if (Quantidade <= decimal.Zero && QuantidadeVisivel == Visibility.Visible)
                    listaPendencia.Add("A 'Quantidade' é obrigatória.");
                return listaPendencia.ToArray();
            }
        }
        #endregion
    }
}
