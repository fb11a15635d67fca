/*
 * Contract for room groupings per company. It inherits company-scoped CRUD, search and update,
 * plus reference lookup contracts, for AgrupamentoQuartoDto. It adds lookups for active groupings,
 * report data, the grouping that holds a room number, and a grouping by reference.
 */
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IAgrupamentoQuartoAppService : ICrudEmpresaAppService<AgrupamentoQuartoDto>,
        IAdicionarEmpresaAppService<AgrupamentoQuartoDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<AgrupamentoQuartoDto>,
        IReferenciaAtualizarAppService<AgrupamentoQuartoDto>,
        IReferenciaAppService<AgrupamentoQuartoDto>
    {
        IEnumerable<AgrupamentoQuartoDto> ObterAgrupamentosAtivos(string idEmpresa);
        Task<IEnumerable<AgrupamentoQuartoDto>> ObterAgrupamentosRelatorio(string idEmpresa, string agrupamentoReferencia);

        Task<AgrupamentoQuartoDto> ObterAgrupamentoQuartoEspecifico(string idEmpresa, int numeroQuarto);
		/// <summary>
		/// This lookup is synchronous and takes only a reference, with no company id, unlike the
		/// lookups above it.
		/// </summary>
		AgrupamentoQuartoDto ObterAgrupamentosReferencia(string referencia);
	}
}
