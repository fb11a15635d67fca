/*
 * Carries a production phase described by text. Its null-object subclass, known to the
 * data-contract serializer, reports an inactive record with empty fields, zero version and minimum
 * date.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.FasesProducao
{
    [KnownType(typeof(FaseProducaoDtoNull))]
    public class FaseProducaoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }

    public class FaseProducaoDtoNull : FaseProducaoDto
    {
        public override string Descricao => string.Empty;
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        /// <summary>
        /// With Descricao also overridden, the null phase displays as empty text whatever is
        /// assigned.
        /// </summary>
        public override string ToText => string.Empty;
    }
}
