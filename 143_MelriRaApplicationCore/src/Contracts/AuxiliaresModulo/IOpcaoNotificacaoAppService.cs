/*
 * Saves and reads OpcaoNotificacaoDto entries asynchronously. Salvar takes a whole collection in
 * one call, and Obter returns one without any filter parameter.
 */
using MelriRa.Application.Main.Dto.Auxiliares.OpcoesNotificacao;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IOpcaoNotificacaoAppService
    {
        Task Salvar(IEnumerable<OpcaoNotificacaoDto> dtos);

        Task<IEnumerable<OpcaoNotificacaoDto>> Obter();
    }
}
