/*
 * Checks that an entity's search terms are normalised when added and that the search specification
 * finds the entity by a term typed in a different case.
 */
using System.Linq;
using MelriRa.Domain.Core;
using Xunit;

namespace Suite.Tests.DomainCore
{
    public class InformacaoPesquisaTests
    {
        private class Cidade : Entity
        {
            public Cidade(string nome) : base(true)
            {
                AdicionarInformacaoPesquisa(nome.Split());
            }
        }

        [Fact]
        public void Search_terms_are_kept_once_without_accents_and_found_however_they_are_typed()
        {
            // Split with no arguments yields São, an empty entry, Paulo and SAO. The expected
            // terms are lowercased and accent-free, with the empty entry and the repeat of sao
            // gone.
            var cidade = new Cidade("São  Paulo SAO");
            var outra = new Cidade("Recife");

            Assert.Equal(new[] { "sao", "paulo" }, cidade.InformacoesPesquisa);
            var encontradas = new[] { cidade, outra }.AsQueryable()
                .Where(EntityBaseSpecification<Cidade>.PorInformacaoPesquisa("PAULO").SatisfiedBy());
            Assert.Same(cidade, encontradas.Single());
        }
    }
}
