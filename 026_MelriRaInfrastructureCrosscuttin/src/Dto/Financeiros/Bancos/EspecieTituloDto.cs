using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// The kind of title a bank slip stands for (duplicata, nota promissória, ...), by the bank's
    /// code.
    /// </summary>
    [KnownType(typeof(EspecieTituloDtoNull))]
    public class EspecieTituloDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
