/*
 * Edits the list of products attached to a ticket condition. A product picked through
 * ProdutoCommandParameter is held in Produto. AdicionarProdutoCommand moves it into Produtos as a
 * ProdutoViewModel that can remove itself. ObterCondicao packs the list back into a
 * CondicaoTicketDto. ProjectedAsViewModel loads existing products from a TicketDto, and the view
 * model is valid only with at least one product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class ItemTicketViewModel : ViewModelValidationBase
    {
        public ItemTicketViewModel()
        {
            Produtos = new Lista<ProdutoViewModel>();

            // The command is enabled only while Produto is set.
            AdicionarProdutoCommand = new DelegateCommand(AdicionarProduto, PodeAdicionarProduto);
        }

        private bool PodeAdicionarProduto() => HelperObject.IsNotNull(Produto);

        private void AdicionarProduto()
        {
            // Duplicates are matched on ProdutoServicoEmpresaReferencia. A repeat is added only if
            // the user answers Yes; any other answer leaves the list unchanged and keeps Produto.
            if (Produtos.Itens.Select(y => y.Produto.ProdutoServicoEmpresaReferencia).Contains(Produto.ProdutoServicoEmpresaReferencia) &&
                DialogoFactory.MostrarDialogoSimNao(string.Format("Produto/Serviço '{0}' já existente na listagem, deseja adicionar novamente?", Produto.Descricao)) !=
                MessageBoxResult.Yes)
                return;

            // Each row gets a callback that removes that row from Produtos, so the row's own
            // remove command needs no reference to this list. Clearing Produto afterwards disables
            // the add command until the next pick.
            Produtos.Adicionar(new ProdutoViewModel(Produto, x => Produtos.Remover(x)));
            Produto = null;

            // The flag is flipped rather than set, so its value differs after every add.
            FocoNoProduto = !FocoNoProduto;
        }

        /// <summary>
        /// A new selection parameter is built on each read. Its callback maps the chosen
        /// ProdutoServicoEmpresaDto into a ProdutoTicketDto, keeping CodigoBarras null when the
        /// product has no barcode and using the DTO's Id as the reference.
        /// </summary>
        public ISelecaoCommandParameter ProdutoCommandParameter =>
            new SelecaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", dto =>
            {
                Produto = new ProdutoTicketDto()
                {
                    CodigoBarras = dto.ProdutoServico.Produto?.CodigoBarras != null ? HelperString.ToStringEmptyWhenNull(dto.ProdutoServico.Produto.CodigoBarras) : null,
                    Descricao = HelperString.ToStringEmptyWhenNull(dto.ProdutoServico.Descricao),
                    ProdutoServicoEmpresaReferencia = HelperString.ToStringEmptyWhenNull(dto.Id),
                };
            });

        public ProdutoTicketDto Produto
        {
            get { return GetProperty(() => Produto); }
            set { SetProperty(() => Produto, value); }
        }

        public Lista<ProdutoViewModel> Produtos
        {
            get { return GetProperty(() => Produtos); }
            set { SetProperty(() => Produtos, value); }
        }

        /// <summary>
        /// All products go into a single ItemTicketDto in list order. For example, three rows give
        /// one item holding three products.
        /// </summary>
        public CondicaoTicketDto ObterCondicao()
        {
            return new CondicaoTicketDto()
            {
                Itens = new List<ItemTicketDto>()
                {
                    new ItemTicketDto()
                    {
                        Produtos = new List<ProdutoTicketDto>(Produtos.Itens.Select(x => x.ObterProduto()))
                    }
                }
            };
        }

        public bool FocoNoProduto
        {
            get { return GetProperty(() => FocoNoProduto); }
            set { SetProperty(() => FocoNoProduto, value); }
        }

        public ICommand AdicionarProdutoCommand { get; set; }

        /// <summary>
        /// Appends a copy of every product of every condition item, passing each string through
        /// HelperString.ToStringEmptyWhenNull. Produtos is not cleared first, so rows already
        /// present stay.
        /// </summary>
        public void ProjectedAsViewModel(TicketDto dto)
        {
            foreach (var itemTicketDto in dto.Detalhe.Condicao.Itens)
            {
                foreach (var produtoTicket in itemTicketDto.Produtos)
                {
                    Produtos.Adicionar(new ProdutoViewModel(new ProdutoTicketDto()
                    {
                        CodigoBarras = HelperString.ToStringEmptyWhenNull(produtoTicket.CodigoBarras),
                        Descricao = HelperString.ToStringEmptyWhenNull(produtoTicket.Descricao),
                        ProdutoServicoEmpresaReferencia = HelperString.ToStringEmptyWhenNull(produtoTicket.ProdutoServicoEmpresaReferencia),
                    }, x => Produtos.Remover(x)));
                }
            }
        }

        /// <summary>
        /// Valid and Pendencies agree. An empty list is invalid and yields the single message;
        /// otherwise Pendencies is an empty array.
        /// </summary>
        public override bool Valid => Produtos.Itens.Any();

        public override string[] Pendencies
        {
            get
            {
                var pendencias = new List<string>();

                if (!Produtos.Itens.Any())
                {
                    pendencias.Add("É obrigatório ter pelo menos um produto/serviço.");
                }

                return pendencias.ToArray();
            }
        }
    }
}
