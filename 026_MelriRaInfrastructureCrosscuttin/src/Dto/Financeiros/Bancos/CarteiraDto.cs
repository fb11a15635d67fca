using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// A bank's collection portfolio for its bank slips: its id (two portfolios may share a code),
    /// code and name.
    /// </summary>
    [KnownType(typeof(CarteiraDtoNull))]
    public class CarteiraDto : BaseDto
    {
        public virtual int Id { get; set; }
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
