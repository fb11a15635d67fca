/*
 * Describes a state tax configuration made of a description, per-state rates in UfTributacoes, the
 * issuer's UF and tax regime, and a TributacaoEcf, each defaulting to a null-object instance.
 * TributacaoEstadualDtoNull stands for an absent configuration by overriding every getter,
 * including the EntityDto members, with empty, zero or minimal values.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual
{
    [KnownType(typeof(TributacaoEstadualDtoNull))]
    public class TributacaoEstadualDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;

        /// <summary>
        /// A HashSet of UFTributacaoDtoNull can be assigned to IEnumerable&lt;UFTributacaoDto&gt;
        /// through covariance. To supply real entries, replace the whole sequence.
        /// </summary>
        public virtual IEnumerable<UFTributacaoDto> UfTributacoes { get; set; } = new HashSet<UFTributacaoDtoNull>();

        public virtual UFDto UFEmitente { get; set; } = new UFDtoNull();

        public virtual RegimeTributarioDto RegimeTributarioEmitente { get; set; } = new RegimeTributarioDtoNull();

        public virtual TributacaoEcfDto TributacaoEcf { get; set; } = new TributacaoEcfDtoNull();

        public override string ToText => Descricao;

        public virtual string ChaveTributacaoEstadual { get; set; } = string.Empty;
    }

    public class TributacaoEstadualDtoNull : TributacaoEstadualDto
    {
        /// <summary>
        /// Only getters are overridden: assignments still reach the inherited setters but are never
        /// read back, and each read of a reference member builds a new null object.
        /// </summary>
        public override string Id => string.Empty;

        public override System.DateTime DataInclusao => System.DateTime.MinValue;

        public override System.TimeSpan Versao => System.TimeSpan.Zero;

        public override bool Ativo => false;

        public override string Descricao => string.Empty;

        public override IEnumerable<UFTributacaoDto> UfTributacoes => new HashSet<UFTributacaoDtoNull>();

        public override UFDto UFEmitente => new UFDtoNull();

        public override RegimeTributarioDto RegimeTributarioEmitente => new RegimeTributarioDtoNull();

        public override TributacaoEcfDto TributacaoEcf => new TributacaoEcfDtoNull();

        public override string ChaveTributacaoEstadual => string.Empty;
    }
}
