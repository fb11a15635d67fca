/*
 * Declares the budget movement contract over MovimentacaoDto and adds a cost calculation.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IOrcamentoAppService : IMovimentacaoAppService<MovimentacaoDto>, IAdicionarMovimentacaoEmpresaAppService<MovimentacaoDto>, IAtualizarMovimentacaoEmpresaAppService<MovimentacaoDto>, IEfetivarMovimentacaoEmpresaAppService<MovimentacaoDto>
    {
        /// <summary>
        /// Items arrive as a sequence of string-to-decimal pairs, not a dictionary, so the type
        /// itself does not prevent duplicate keys.
        /// </summary>
        CustosDto ObterCustos(IEnumerable<KeyValuePair<string, decimal>> itens);
    }
}
