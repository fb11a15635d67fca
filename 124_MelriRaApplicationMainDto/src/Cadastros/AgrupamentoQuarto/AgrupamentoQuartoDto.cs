/*
 * Carries one room grouping: a description, the linked room numbers, price periods, attached
 * items, a portal code, weekday flags and a minimum stay. ToText shows the description, and
 * QuartosToText joins the linked room numbers into one display string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto
{
    [KnownType(typeof(AgrupamentoQuartoDtoNull))]
    public class AgrupamentoQuartoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;        
        public virtual IEnumerable<int> QuartosVinculados { get; set; } = new List<int>();
        /// <summary>
        /// The default is an empty list of the null subtype, which fits the base-typed sequence
        /// because IEnumerable is covariant.
        /// </summary>
        public virtual IEnumerable<PeriodoPrecoQuartoDto> PeriodosPrecos { get; set; } = new List<PeriodoPrecoQuartoDtoNull>();
        public virtual IEnumerable<ProdutoServicoEmpresaDto> Itens { get; set; } = new List<ProdutoServicoEmpresaDtoNull>();
        public override string ToText => Descricao;
        /// <summary>
        /// Rooms 101 and 102 give "101 | 102"; no linked rooms give an empty string.
        /// </summary>
        public string QuartosToText => string.Join(" | ", QuartosVinculados);
        public virtual string CodigoQuartoPortalHunit { get; set; } = string.Empty;
        /// <summary>
        /// Every weekday flag starts true, so a new grouping has all seven days set.
        /// </summary>
        public virtual bool Segunda { get; set; } = true;
        public virtual bool Terca { get; set; } = true;
        public virtual bool Quarta { get; set; } = true;
        public virtual bool Quinta { get; set; } = true;
        public virtual bool Sexta { get; set; } = true;
        public virtual bool Sabado { get; set; } = true;
        public virtual bool Domingo { get; set; } = true;
        public virtual int EstadiaMinima { get; set; }
    }
}
