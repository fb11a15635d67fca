/*
 * Wraps one ProdutoTicketDto as a list row. Its RemoverCommand hands this instance to the action
 * supplied by the owner, and ObterProduto returns the wrapped DTO.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class ProdutoViewModel : BindableBase
    {
        /// <summary>
        /// Supplied by the owner of the list. ItemTicketViewModel passes a lambda that removes the
        /// row from its Produtos.
        /// </summary>
        private readonly Action<ProdutoViewModel> _remover;

        public ProdutoViewModel(ProdutoTicketDto dto, Action<ProdutoViewModel> remover)
        {
            _remover = remover;

            Produto = dto;

            RemoverCommand=new DelegateCommand(Remover);
        }

        private void Remover()
        { 
            _remover(this);
        }

        public ProdutoTicketDto Produto
        {
            get { return GetProperty(() => Produto); }
            set { SetProperty(() => Produto, value); }
        }

        public System.Windows.Input.ICommand RemoverCommand { get; set; }

        public ProdutoTicketDto ObterProduto()
        {
            return Produto;
        }
    }
}
