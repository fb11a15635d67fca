/*
 * Declares stock checks for three kinds of input: domain document items with partial import items,
 * DTO items for NF-e, and movimentação ids. All three return void, so a failed check cannot come
 * back as a return value. Each check is scoped by a user name and a company id.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IValidacaoEstoqueAppService
    {
        /// <summary>
        /// The only check that also takes partial import items.
        /// </summary>
        void ValidarQuantidadeSaldoEstoque(IEnumerable<IItemDocumentoAuxiliarProduto> itens,
                                             string nomeUsuario,
                                             string idEmpresa,
                                             IEnumerable<ItemImportacaoParcial> itensImportacaoParcial);
        void ValidarQuantidadeSaldoEstoqueNfe(IEnumerable<ItemDto> itens, string nomeUsuario, string idEmpresa);
        /// <summary>
        /// Works from movimentação ids, not from item lists.
        /// </summary>
        void ValidarQuantidadeEstoque(IEnumerable<string> movimentacoesIds, string nomeUsuario, string idEmpresa);
    }
}
