/*
 * Null-object form of a UF tax entry: each getter builds and returns a new null instance, so
 * repeated reads give distinct objects, and the entry exposes no real UF or percentages.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    public class UFTributacaoReformaTributariaDtoNull : UFTributacaoReformaTributariaDto
    {
        /// <summary>
        /// The base setters are not overridden, so an assignment stores its value in the base
        /// field, yet reads here keep returning new null instances.
        /// </summary>
        public override UFDto UF => new UFDtoNull();
        public override PercentualReformaTributariaDto NaoContribuinte => new PercentualReformaTributariaDtoNull();
        public override PercentualReformaTributariaDto Contribuinte => new PercentualReformaTributariaDtoNull();
        public override PercentualReformaTributariaDto Industria => new PercentualReformaTributariaDtoNull();
        public override PercentualReformaTributariaDto IndustriaSimplesNacional => new PercentualReformaTributariaDtoNull();
        public override PercentualReformaTributariaDto Publico => new PercentualReformaTributariaDtoNull();
        public override PercentualReformaTributariaDto ContribuinteSimplesNacional => new PercentualReformaTributariaDtoNull();
        public override PercentualReformaTributariaDto ProdutorRuralPessoaFisica => new PercentualReformaTributariaDtoNull();
        public override PercentualReformaTributariaDto ProdutorRuralPessoaJuridica => new PercentualReformaTributariaDtoNull();
    }
}
