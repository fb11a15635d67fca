/*
 * Checks how specifications combine by compiling each one's expression and filtering the numbers
 * one to six with it, comparing the survivors in their original order.
 */
using System.Linq;
using MelriRa.Infrastructure.Data.Core.Specification;
using Xunit;

namespace Suite.Tests.DataCore
{
    public class SpecificationTests
    {
        private static readonly int[] Numeros = { 1, 2, 3, 4, 5, 6 };

        private static int[] Filtrar(MelriRa.Infrastructure.Data.Core.Interfaces.ISpecification<int> especificacao) =>
            Numeros.Where(especificacao.SatisfiedBy().Compile()).ToArray();

        [Fact]
        public void Joined_specifications_keep_what_both_or_either_accept()
        {
            var pares = new DirectSpecification<int>(x => x % 2 == 0);
            var maiores = new DirectSpecification<int>(n => n > 3);

            // Evens are 2, 4, 6 and those above three are 4, 5, 6, so And keeps 4, 6 and Or keeps
            // 2, 4, 5, 6. An And with TrueSpecification leaves the inner result as it was.
            Assert.Equal(new[] { 4, 6 }, Filtrar(new AndSpecification<int>(pares, maiores)));
            Assert.Equal(new[] { 2, 4, 5, 6 }, Filtrar(new OrSpecification<int>(pares, maiores)));
            Assert.Equal(new[] { 4, 6 }, Filtrar(new AndSpecification<int>(new TrueSpecification<int>(), new AndSpecification<int>(pares, maiores))));
        }
    }
}
