using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes
{
    /// <summary>
    /// Where a document's operation takes place (inside the state, interstate, abroad), by its
    /// code.
    /// </summary>
    [KnownType(typeof(IndicadorLocalOperacaoDtoNull))]
    public class IndicadorLocalOperacaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
