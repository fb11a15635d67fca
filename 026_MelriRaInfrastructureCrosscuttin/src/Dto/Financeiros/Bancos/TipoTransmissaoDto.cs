using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// How the remittance reaches the bank, by the bank's code.
    /// </summary>
    [KnownType(typeof(TipoTransmissaoDtoNull))]
    public class TipoTransmissaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
