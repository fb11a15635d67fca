/*
 * Holds one account item for a table that can still be edited: it adds commands to raise and lower
 * its quantity and handles cancellation by removing the item from a list. Each of the four
 * constructors hands its arguments straight to the base class and then builds the same two
 * commands. The commands change Quantidade on a task started with Task.Factory.StartNew and await
 * it. The decrease command is disabled while Quantidade is 1 or lower, so repeated presses stop at
 * 1.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class ItemMesaContaNaoConfirmadoViewModel : ItemMesaContaViewModel
    {
        /// <summary>
        /// Builds the item from a menu entry with its printers, add-ons and removed components;
        /// quantidade defaults to 1 when the caller omits it.
        /// </summary>
        public ItemMesaContaNaoConfirmadoViewModel(ItemCardapio itemCardapio, Garcom garcom, PessoaRestaurante pessoaRestaurante, Impressora impressora, Impressora impressoraProduto, long numeroMesaConta, Action alterouQuantidade, int numeroMesa, IEnumerable<ItemMesaContaAdicionalDto> adicionais, IEnumerable<ComponenteDto> componentesRemovidos, string departamentoReferencia, decimal quantidade = 1) : base(itemCardapio, garcom, pessoaRestaurante, impressora, impressoraProduto, numeroMesaConta, alterouQuantidade, numeroMesa, adicionais, componentesRemovidos, departamentoReferencia, quantidade)
        {
            AumentarQuantidadeCommand = new AsyncCommand(AumentarQuantidade);
            // The predicate passed here is the only lower bound on the quantity. For example, a
            // quantity of 2 can be lowered once to 1, and then the command reports it cannot
            // execute.
            DiminuirQuantidadeCommand = new AsyncCommand(
                DiminuirQuantidade, () => Quantidade > 1);
        }

        /// <summary>
        /// Builds the item from a company product alone, with no printers, add-ons or removed
        /// components.
        /// </summary>
        public ItemMesaContaNaoConfirmadoViewModel(ProdutoServicoEmpresa produtoServicoEmpresa, Garcom garcom, PessoaRestaurante pessoaRestaurante, long numeroMesaConta, Action alterouQuantidade, int numeroMesa, string departamentoReferencia, decimal quantidade = 1) : base(produtoServicoEmpresa, garcom, pessoaRestaurante, numeroMesaConta, quantidade, alterouQuantidade, numeroMesa, departamentoReferencia)
        {
            AumentarQuantidadeCommand = new AsyncCommand(AumentarQuantidade);
            DiminuirQuantidadeCommand = new AsyncCommand(
                DiminuirQuantidade, () => Quantidade > 1);
        }

        /// <summary>
        /// Builds the item from a quick-menu entry and also carries a set of notes (observacoes) to
        /// the base.
        /// </summary>
        public ItemMesaContaNaoConfirmadoViewModel(ItemMenuRapido itemMenuRapido, Garcom garcom, PessoaRestaurante pessoaRestaurante, Impressora impressora, Impressora impressoraProduto, long numeroMesaConta, Action alterouQuantidade, int numeroMesa, IEnumerable<ItemMesaContaAdicionalDto> adicionais, IEnumerable<ComponenteDto> componentesRemovidos, string departamentoReferencia, IEnumerable<string> observacoes, decimal quantidade = 1) : base(itemMenuRapido, garcom, pessoaRestaurante, impressora, impressoraProduto, numeroMesaConta, alterouQuantidade, numeroMesa, adicionais, componentesRemovidos, departamentoReferencia, observacoes, quantidade)
        {
            AumentarQuantidadeCommand = new AsyncCommand(AumentarQuantidade);
            DiminuirQuantidadeCommand = new AsyncCommand(
                DiminuirQuantidade, () => Quantidade > 1);
        }

        /// <summary>
        /// Rebuilds the item from fully stored values, including id, flags and timestamp. Unlike
        /// the other constructors, quantidade has no default here.
        /// </summary>
        public ItemMesaContaNaoConfirmadoViewModel(decimal valorUnitario, ProdutoServicoEmpresa produtoEmpresa, Impressora impressora, Impressora impressoraProduto, long numeroMesaConta, int numeroMesa, bool impresso, Garcom garcom, PessoaRestaurante pessoaRestaurante, long numeroMesaContaOrigem, DateTime dataHora, string descricao, decimal quantidade, IEnumerable<string> observacoes, bool cancelado, string id, bool geradoItemPedido, IEnumerable<ItemMesaContaAdicionalDto> adicionais, IEnumerable<ComponenteDto> componentesRemovidos, string departamentoReferencia, bool itemBase, string nomeUsuarioAutorizouCancelamento, string resumoPedido) : base(valorUnitario, produtoEmpresa, impressora, impressoraProduto, numeroMesaConta, numeroMesa, impresso, garcom, pessoaRestaurante, numeroMesaContaOrigem, dataHora, descricao, quantidade, observacoes, cancelado, id, geradoItemPedido, adicionais, componentesRemovidos, departamentoReferencia, itemBase, nomeUsuarioAutorizouCancelamento, resumoPedido)
        {
            AumentarQuantidadeCommand = new AsyncCommand(AumentarQuantidade);
            DiminuirQuantidadeCommand = new AsyncCommand(
                DiminuirQuantidade, () => Quantidade > 1);
        }


        private async Task AumentarQuantidade()
        {
            // The increment has no upper limit. Running it through Task.Factory.StartNew means the
            // Quantidade setter runs on a task rather than directly on the caller's thread.
            await Task.Factory.StartNew(() => Quantidade = Quantidade + 1);
        }

        private async Task DiminuirQuantidade()
        {
            // This method does no bounds check of its own. It relies on the command's predicate to
            // keep the quantity at 1 or more.
            await Task.Factory.StartNew(() => Quantidade = Quantidade - 1);
        }

        /// <summary>
        /// Cancelling this item only removes it from the given list. The name of the authorising
        /// user is accepted but not used here.
        /// </summary>
        public override void Cancelar(Lista<ItemMesaContaViewModel> lista, string nomeUsuarioAutorizou)
        {
            lista.Remover(this);
        }

        /// <summary>
        /// Assigned in every constructor. The protected setter lets a derived class replace either
        /// command.
        /// </summary>
        public ICommand AumentarQuantidadeCommand { get; protected set; }
        public ICommand DiminuirQuantidadeCommand { get; protected set; }

    }
}
