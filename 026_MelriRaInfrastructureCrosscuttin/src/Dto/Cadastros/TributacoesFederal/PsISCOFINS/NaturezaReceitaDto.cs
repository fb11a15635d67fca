using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    /// <summary>
    /// The nature of a revenue not taxed by PIS/COFINS (EFD tables 4.3.x), by its code.
    /// </summary>
    [KnownType(typeof(NaturezaReceitaDtoNull))]
    public class NaturezaReceitaDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
