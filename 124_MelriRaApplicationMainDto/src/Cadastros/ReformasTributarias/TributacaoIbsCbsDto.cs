/*
 * Groups IBS/CBS taxation settings under a description and a key, with per-UF entries and the
 * issuer's UF and tax regime. Each reference starts as a Null-object value.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using NClone;
using NullGuard;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    [KnownType(typeof(TributacaoIbsCbsDtoNull))]
    [NullGuard(ValidationFlags.All)]
    public class TributacaoIbsCbsDto : EntityDto
    {

        public virtual string Descricao { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an empty set of Null elements, assigned through IEnumerable covariance; to add
        /// entries, code must assign a new collection.
        /// </summary>
        public virtual IEnumerable<UFTributacaoReformaTributariaDto> UfTributacoes { get; set; } = new HashSet<UFTributacaoReformaTributariaDtoNull>();
        public virtual UFDto UFEmitente { get; set; } = new UFDtoNull();
        public virtual RegimeTributarioDto RegimeTributarioEmitente { get; set; } = new RegimeTributarioDtoNull();
        #region
        public override string ToText => Descricao;
        #endregion
        public virtual string ChaveTributacaoIbsCbs { get; set; } = string.Empty;

    }
}
