/*
 * Declares the application-service contract for TransferenciaDto records. It combines the
 * company-scoped add, update, reference and reference-update contracts with the active-record
 * search contract, and adds one asynchronous reversal member.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
    public interface ITransferenciaAppService : IAdicionarEmpresaAppService<TransferenciaDto>,
        IAtualizarEmpresaAppService<TransferenciaDto>,
        IReferenciaEmpresaAppService<TransferenciaDto>,
        IReferenciaAtualizarEmpresaAppService<TransferenciaDto>,
        IPesquisaAtivosEmpresaAppService
    {
        /// <summary>
        /// This is the only member beyond the inherited contracts; it takes the DTO and the
        /// caller's identity and returns a TransferenciaDto.
        /// </summary>
        Task<TransferenciaDto> EstornarAsync(TransferenciaDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
