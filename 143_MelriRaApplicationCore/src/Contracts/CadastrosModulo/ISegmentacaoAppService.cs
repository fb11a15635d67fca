/*
 * Declares the segmentation service contract. Adding comes from IAdicionarAppService. The contract
 * also declares two listing methods, plus update, activate and deactivate, which are asynchronous
 * and return the resulting DTO.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface ISegmentacaoAppService : IAdicionarAppService<SegmentacaoDto>
    {
        IEnumerable<SegmentacaoDto> Obter();

        IEnumerable<SegmentacaoDto> ObterTodos();

        Task<SegmentacaoDto> Atualizar(SegmentacaoDto dto);

        Task<SegmentacaoDto> Ativar(SegmentacaoDto dto);

        Task<SegmentacaoDto> Desativar(SegmentacaoDto dto);
    }
}
