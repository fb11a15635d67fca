/*
 * Builds the printer service from the CRUD and search contracts, and adds production-environment
 * queries in both plain and ApiData-wrapped form.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.CadastrosModulo
{
    public interface IImpressoraAppService : ICrudAppService<ImpressoraDto>, IAdicionarAppService<ImpressoraDto>, IAtualizarAppService<ImpressoraDto>, IPesquisaAtivosAppService, IPesquisaInativosAppService
    {
        Task<IEnumerable<ImpressoraDto>> ObterAmbientesProducao();
        Task<ApiData<IEnumerable<ImpressoraDto>>> ObterAmbientesProducaoApi();
        /// <summary>
        /// fechamento is passed as a string, and the result is an ApiData-wrapped bool.
        /// </summary>
        Task<ApiData<bool>> EstenderHorario(string ambienteProducaoReferencia, string fechamento);
    }
}
