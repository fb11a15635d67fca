using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// The kind of collection of a bank slip (simple, secured, ...), by the bank's code.
    /// </summary>
    [KnownType(typeof(TipoCobrancaDtoNull))]
    public class TipoCobrancaDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
