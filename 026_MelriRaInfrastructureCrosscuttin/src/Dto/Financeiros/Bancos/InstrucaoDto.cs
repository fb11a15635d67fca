using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// An instruction a bank slip carries to the bank (protest, write-off, ...), by the bank's
    /// code.
    /// </summary>
    [KnownType(typeof(InstrucaoDtoNull))]
    public class InstrucaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
