using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// Who issues a bank slip (the bank or the company), by the bank's code.
    /// </summary>
    [KnownType(typeof(TipoEmissaoDtoNull))]
    public class TipoEmissaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
