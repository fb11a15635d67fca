/*
 * Holds, for one UF, a PercentualDto for each recipient category: non-contributor, contributor,
 * industry, public body, the Simples Nacional variants, and rural producers as individual or
 * company. Every member starts as a PercentualDtoNull or UFDtoNull, so reads never meet null.
 * UFTributacaoDtoNull is the absent-entry form and is the element type of TributacaoEstadualDto's
 * default UfTributacoes.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual
{
    [KnownType(typeof(UFTributacaoDtoNull))]
    public class UFTributacaoDto
    {
        public virtual UFDto UF { get; set; } = new UFDtoNull();
        public virtual PercentualDto NaoContribuinte { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto Contribuinte { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto Industria { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto IndustriaSimplesNacional { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto Publico { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto ContribuinteSimplesNacional { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto ProdutorRuralPessoaFisica { get; set; } = new PercentualDtoNull();
        public virtual PercentualDto ProdutorRuralPessoaJuridica { get; set; } = new PercentualDtoNull();
    }

    public class UFTributacaoDtoNull : UFTributacaoDto
    {
        /// <summary>
        /// Each getter returns a new null object on every read and ignores any value assigned
        /// through the inherited setters, so two reads of the same member give different instances.
        /// </summary>
        public override UFDto UF => new UFDtoNull();
        public override PercentualDto NaoContribuinte => new PercentualDtoNull();
        public override PercentualDto Contribuinte => new PercentualDtoNull();
        public override PercentualDto Industria => new PercentualDtoNull();
        public override PercentualDto IndustriaSimplesNacional => new PercentualDtoNull();
        public override PercentualDto Publico => new PercentualDtoNull();
        public override PercentualDto ContribuinteSimplesNacional => new PercentualDtoNull();
        public override PercentualDto ProdutorRuralPessoaFisica => new PercentualDtoNull();
        public override PercentualDto ProdutorRuralPessoaJuridica => new PercentualDtoNull();
    }
}
