/*
 * Carries a physical stock whose display text is its description. A null-object subclass,
 * registered as a known type for data-contract serialization, reports an inactive record with
 * empty id, zero version and minimum inclusion date.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    [KnownType(typeof(EstoqueFisicoDtoNull))]
    public class EstoqueFisicoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public bool PrimeiroRegistro { get; set; }
        public override string ToText => Descricao;
    }

    public class EstoqueFisicoDtoNull : EstoqueFisicoDto
    {
        public override bool Ativo => false;
        /// <summary>
        /// Only the getter is overridden, so a value assigned to Descricao is stored by the base
        /// setter but always reads back as empty.
        /// </summary>
        public override string Descricao => string.Empty;
        public override System.TimeSpan Versao => System.TimeSpan.Zero;
        public override string Id => string.Empty;
        public override System.DateTime DataInclusao => System.DateTime.MinValue;
        public override string ToText => string.Empty;
    }
}
