using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs
{
    /// <summary>
    /// The operation indicator of the IBS/CBS tax reform, by its code and description.
    /// </summary>
    [KnownType(typeof(IndicadorOperacaoIbsCbsDtoNull))]
    public class IndicadorOperacaoIbsCbsDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
