using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros
{
    /// <summary>
    /// The situation of a financial record (open, paid, cancelled, ...): its code, text and the
    /// colour the lists show it in.
    /// </summary>
    [KnownType(typeof(SituacaoDtoNull))]
    public class SituacaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string Cor { get; set; } = string.Empty;
    }
}
