/*
 * Declares the EstoqueFisicoDto service contract, which inherits company-scoped CRUD, add, update
 * and reference lookup, plus active and inactive searches. It adds three internal-movement members
 * whose types connect: ObterMovimentacaoInternaDto returns the same DTO type that
 * SalvarMovimentacaoInterna accepts, and item DTOs are listed per origin stock reference.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.IndustriasModulo
{
    public interface IEstoqueFisicoAppService : ICrudEmpresaAppService<EstoqueFisicoDto>,
        IAdicionarEmpresaAppService<EstoqueFisicoDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<EstoqueFisicoDto>,
        IReferenciaEmpresaAppService<EstoqueFisicoDto>
    {
        Task<EstoqueFisicoMovimentacaoInternaDto> ObterMovimentacaoInternaDto(IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// This member is keyed only by the origin stock reference string and, unlike the other
        /// two, takes no user identity.
        /// </summary>
        Task<IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto>> ObterItensMovimentacaoInternaDto(
            string estoqueFisicoOrigemReferencia);

        Task SalvarMovimentacaoInterna(EstoqueFisicoMovimentacaoInternaDto movimentacaoInternaDto,
            IUsuarioIdentity usuarioIdentity);
    }
}
