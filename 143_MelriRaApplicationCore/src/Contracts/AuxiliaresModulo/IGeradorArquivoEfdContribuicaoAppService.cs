/*
 * Specializes the generic file generator for GeradorArquivoEfdContribuicaoDto. It adds a
 * synchronous call that returns that parameter DTO for a company id.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGeradorArquivoEfdContribuicaoAppService : IGeradorArquivoAppService<GeradorArquivoEfdContribuicaoDto>
    {
        GeradorArquivoEfdContribuicaoDto ObterParametrosArquivoEfdContribuicaoDto(string idEmpresa);
    }
}
