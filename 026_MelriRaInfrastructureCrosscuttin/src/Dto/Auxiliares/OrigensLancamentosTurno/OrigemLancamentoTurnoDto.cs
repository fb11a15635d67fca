using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.OrigensLancamentosTurno
{
    /// <summary>
    /// Where an entry of a cash shift comes from (supply, withdrawal, sale, ...), by its code.
    /// </summary>
    [KnownType(typeof(OrigemLancamentoTurnoDtoNull))]
    public class OrigemLancamentoTurnoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
