using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// The bank's collection solution a bank slip goes through, by the bank's code.
    /// </summary>
    [KnownType(typeof(SolucaoDtoNull))]
    public class SolucaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
