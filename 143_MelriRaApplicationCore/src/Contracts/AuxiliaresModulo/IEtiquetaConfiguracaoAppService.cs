/*
 * Label configuration contract that combines the company CRUD, add, update, and active and
 * inactive search contracts with two families of calls. ObterDto returns full
 * EtiquetaConfiguracaoDto records for the caller. ObterMobile and Salvar work with
 * EtiquetaConfiguracaoMobileDto wrapped in ApiData.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IEtiquetaConfiguracaoAppService : ICrudEmpresaAppService<EtiquetaConfiguracaoDto>, IAdicionarEmpresaAppService<EtiquetaConfiguracaoDto>, IPesquisaAtivosEmpresaAppService, IPesquisaInativosEmpresaAppService, IAtualizarEmpresaAppService<EtiquetaConfiguracaoDto>
    {
        Task<IEnumerable<EtiquetaConfiguracaoDto>> ObterDto(IUsuarioIdentity usuarioIdentity);
        Task<ApiData<IEnumerable<EtiquetaConfiguracaoMobileDto>>> ObterMobile();
        Task<ApiData<EtiquetaConfiguracaoMobileDto>> Salvar(EtiquetaConfiguracaoMobileDto dto, IUsuarioIdentity usuarioIdentity);
    }
}
