using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria
{
    /// <summary>
    /// The group of an operation in an incentivized area (Manaus free zone, ALC): the SUFRAMA
    /// process number and the effective rate without the reduction.
    /// </summary>
    [KnownType(typeof(GrupoOperacoesAreasIncentivadasDtoNull))]
    public class GrupoOperacoesAreasIncentivadasDto : BaseDto
    {
        public virtual string NumeroProcessoSuframa { get; set; } = string.Empty;
        public virtual decimal PercentualEfetivoSemReducao { get; set; }
    }
}
