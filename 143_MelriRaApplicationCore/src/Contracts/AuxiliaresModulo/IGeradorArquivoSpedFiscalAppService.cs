/*
 * Specializes the generic file-generator contract for GeradorArquivoSpedFiscalDto and adds a
 * lookup that returns that parameter DTO for a given company id.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGeradorArquivoSpedFiscalAppService : IGeradorArquivoAppService<GeradorArquivoSpedFiscalDto>
    {
        GeradorArquivoSpedFiscalDto ObterParametrosArquivoSpedFiscalDto(string idEmpresa);
    }
}
