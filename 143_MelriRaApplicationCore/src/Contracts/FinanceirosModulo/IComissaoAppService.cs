/*
 * Declares the commission contract: a paged asynchronous search by collaborator, situation and
 * date range, an asynchronous bulk update by id list, and two synchronous methods working on
 * ComissaoAgrupadaDto groups.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
    public interface IComissaoAppService
    {
        /// <summary>
        /// pagina and tamanho have no default values here, so every caller passes both.
        /// </summary>
        Task<PaginaEntityDto> ObterComissoesColaborador(string colaboradorReferencia, SituacaoComissao situacao, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, short pagina, short tamanho);
        /// <summary>
        /// Takes only ids, with no IUsuarioIdentity, and returns a bare Task with no result.
        /// </summary>
        Task SetarParaQuitado(IEnumerable<string> ids);
        IEnumerable<ComissaoAgrupadaDto> ObterComissoesPorParcelas(IEnumerable<string> parcelasReferencia, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ComissaoAgrupadaDto> AdicionarComissoesRenegociadas(IEnumerable<ComissaoAgrupadaDto> parcelasReferencia, IUsuarioIdentity usuarioIdentity);
    }
}
