/*
 * Holds, for one UF, eight percentage entries, one for each taxpayer category named by the
 * properties. Every field starts as a null-object instance (UFDtoNull or
 * PercentualReformaTributariaDtoNull), so a new entry can be read without null checks until a
 * caller assigns real values. All properties are virtual, which lets
 * UFTributacaoReformaTributariaDtoNull replace them with fixed blank results.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    /// <summary>
    /// KnownType registers the Null subclass so that data-contract serialization can carry it in
    /// members typed as this class, such as the UfTributacoes sets of the tax DTOs.
    /// </summary>
    [KnownType(typeof(UFTributacaoReformaTributariaDtoNull))]
    public class UFTributacaoReformaTributariaDto
    {
        /// <summary>
        /// The defaults are created per instance, so each field holds its own object. Any setter
        /// can still replace a default, including with null.
        /// </summary>
        private UFDto uf = new UFDtoNull();
        private PercentualReformaTributariaDto naoContribuinte = new PercentualReformaTributariaDtoNull();
        private PercentualReformaTributariaDto contribuinte = new PercentualReformaTributariaDtoNull();
        private PercentualReformaTributariaDto industria = new PercentualReformaTributariaDtoNull();
        private PercentualReformaTributariaDto industriaSimplesNacional = new PercentualReformaTributariaDtoNull();
        private PercentualReformaTributariaDto publico = new PercentualReformaTributariaDtoNull();
        private PercentualReformaTributariaDto contribuinteSimplesNacional = new PercentualReformaTributariaDtoNull();
        private PercentualReformaTributariaDto produtorRuralPessoaFisica = new PercentualReformaTributariaDtoNull();
        private PercentualReformaTributariaDto produtorRuralPessoaJuridica = new PercentualReformaTributariaDtoNull();

        public virtual UFDto UF { get => uf; set => uf = value; }
        public virtual PercentualReformaTributariaDto NaoContribuinte { get => naoContribuinte; set => naoContribuinte = value; }
        public virtual PercentualReformaTributariaDto Contribuinte { get => contribuinte; set => contribuinte = value; }
        public virtual PercentualReformaTributariaDto Industria { get => industria; set => industria = value; }
        public virtual PercentualReformaTributariaDto IndustriaSimplesNacional { get => industriaSimplesNacional; set => industriaSimplesNacional = value; }
        public virtual PercentualReformaTributariaDto Publico { get => publico; set => publico = value; }
        public virtual PercentualReformaTributariaDto ContribuinteSimplesNacional { get => contribuinteSimplesNacional; set => contribuinteSimplesNacional = value; }
        public virtual PercentualReformaTributariaDto ProdutorRuralPessoaFisica { get => produtorRuralPessoaFisica; set => produtorRuralPessoaFisica = value; }
        public virtual PercentualReformaTributariaDto ProdutorRuralPessoaJuridica { get => produtorRuralPessoaJuridica; set => produtorRuralPessoaJuridica = value; }
    }
}
