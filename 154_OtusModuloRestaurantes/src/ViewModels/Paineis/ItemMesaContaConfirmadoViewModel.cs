/*
 * Represents an order item that has already been confirmed on a table or tab. It is built from
 * exactly the same data as ItemMesaContaViewModel and differs only in cancellation, which also
 * clears the printed flag.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class ItemMesaContaConfirmadoViewModel : ItemMesaContaViewModel
    {
        /// <summary>
        /// Every argument is forwarded to the base constructor unchanged and in the same order, so
        /// a new base parameter must be added here as well.
        /// </summary>
        public ItemMesaContaConfirmadoViewModel(decimal valorUnitario, ProdutoServicoEmpresa produtoEmpresa, Impressora impressora, Impressora impressoraProduto,
            long numeroMesaConta, int numeroMesa, bool impresso, Garcom garcom, PessoaRestaurante pessoaRestaurante,
            long numeroMesaContaOrigem, DateTime dataHora, string descricao, decimal quantidade, IEnumerable<string> observacoes,
            bool cancelado, string id, bool geradoItemPedido, IEnumerable<ItemMesaContaAdicionalDto> adicionais,
            IEnumerable<ComponenteDto> componentesRemovidos, string departamentoReferencia, bool itemBase, string nomeUsuarioAutorizouCancelamento,string resumoPedido) :
                base(valorUnitario, produtoEmpresa, impressora, impressoraProduto, numeroMesaConta, numeroMesa, impresso, garcom, pessoaRestaurante,
                    numeroMesaContaOrigem, dataHora, descricao, quantidade, observacoes, cancelado, id, geradoItemPedido, adicionais, componentesRemovidos,
                    departamentoReferencia, itemBase, nomeUsuarioAutorizouCancelamento , resumoPedido)
        {
        }

        /// <summary>
        /// Runs the base cancellation on the list first, then sets Impresso to false. This value
        /// overrides anything the base call set, so a cancelled confirmed item always ends up not
        /// printed.
        /// </summary>
        public override void Cancelar(Lista<ItemMesaContaViewModel> lista, string nomeUsuarioAutorizou)
        {
            base.Cancelar(lista, nomeUsuarioAutorizou);
            Impresso = false;
        }
    }
}
