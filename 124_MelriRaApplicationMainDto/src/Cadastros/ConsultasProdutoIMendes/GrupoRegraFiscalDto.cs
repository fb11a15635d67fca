/*
 * Carries one fiscal rule group returned by a product query: classification codes, a nested
 * PIS/COFINS rule, a nested IPI rule, and lists of rules, product codes and CodIMendes values.
 * Every string starts empty and every nested object and list starts allocated, so readers of a
 * fresh instance need no null checks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes
{
    /// <summary>
    /// Registers the null-object subclass so a DataContract serializer accepts it wherever this
    /// type is declared.
    /// </summary>
    [KnownType(typeof(GrupoRegraFiscalDtoNull))]
    public class GrupoRegraFiscalDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Ncm { get; set; } = string.Empty;
        public virtual string Cest { get; set; } = string.Empty;
        public virtual string Lista { get; set; } = string.Empty;
        public virtual string Tipo { get; set; } = string.Empty;
        public virtual string CodigoAnp { get; set; } = string.Empty;
        public virtual PisCofinsRegraFiscalDto PisCofins { get; set; } = new PisCofinsRegraFiscalDto();
        public virtual IpiRegraFiscalDto Ipi { get; set; } = new IpiRegraFiscalDto();
        public virtual IList<RegraDto> Regras { get; set; } = new List<RegraDto>();
        public virtual IList<string> Produtos { get; set; } = new List<string>();
        public virtual IList<string> CodIMendes { get; set; } = new List<string>();
    }
}
