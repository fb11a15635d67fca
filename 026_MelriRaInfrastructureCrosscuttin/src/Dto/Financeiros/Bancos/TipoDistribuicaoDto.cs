using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// Who delivers a bank slip to the payer (the bank or the company), by the bank's code.
    /// </summary>
    [KnownType(typeof(TipoDistribuicaoDtoNull))]
    public class TipoDistribuicaoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
