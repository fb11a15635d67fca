/*
 * Code-and-description DTO for a file's purpose, registering its placeholder subtype for
 * serialization.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    [KnownType(typeof(FinalidadeArquivoRemessaRetornoDtoNull))]
    public class FinalidadeArquivoRemessaRetornoDto : CodigoDescricaoDto
    {
    }
}
