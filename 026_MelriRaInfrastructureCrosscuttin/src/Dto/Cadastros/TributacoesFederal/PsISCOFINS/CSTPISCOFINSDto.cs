/*
 * Carries one PIS/COFINS tax situation code between layers as plain settable properties, with
 * flags telling the calculation how the code is treated and the revenue natures it may pair with.
 * KnownType lets a serializer accept the empty CSTPISCOFINSDtoNull subclass wherever this type is
 * expected.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS
{
    /// <summary>
    /// A PIS/COFINS tax situation code (CST), with what it means and the revenue natures it
    /// accepts.
    /// </summary>
    [KnownType(typeof(CSTPISCOFINSDtoNull))]
    public class CSTPISCOFINSDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool IsSaida { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new object can be enumerated without a null check, though
        /// the setter may still store null.
        /// </summary>
        public virtual IEnumerable<NaturezaReceitaDto> NaturezasReceita { get; set; } = new List<NaturezaReceitaDto>();
        public virtual bool IsCSTPISCOFINSTributado { get; set; }
        public virtual bool IsCSTPISCOFINSNaoTributado { get; set; }
        public virtual bool IsCSTPISCOFINSNaoTributadoComNaturezaReceita { get; set; }
        public virtual bool IsCSTPISCOFINSSubstituicaoTributaria { get; set; }
        public virtual bool IsCSTPISCOFINSSubstituicaoTributariaComNaturezaReceita { get; set; }
        public virtual bool IsCSTPISCOFINSOutras { get; set; }
    }
}
