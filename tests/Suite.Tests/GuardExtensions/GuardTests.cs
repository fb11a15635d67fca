/*
 * Pins the messages and edge cases of the Guard contract checks. A failure throws
 * ContractFailedException naming the parameter, or a generic phrase when several values are
 * checked. A call with no values at all is treated as a usage error instead.
 */
using System;
using GuardExtensions;
using Xunit;

namespace Suite.Tests.GuardExtensions
{
    public class GuardTests
    {
        [Fact]
        public void NotNull_names_the_parameter_of_a_failed_contract()
        {
            Guard.NotNull("valor", "nome");
            var falha = Assert.Throws<ContractFailedException>(() => Guard.NotNull<string>(null, "nome"));
            Assert.Equal("\"nome\" is null", falha.Message);
        }

        [Fact]
        public void Checks_over_several_values_fail_on_any_one_and_refuse_an_empty_list()
        {
            var falha = Assert.Throws<ContractFailedException>(() => Guard.NotNull("a", null, "c"));
            Assert.StartsWith("\"One of the arguments\"", falha.Message);
            // An empty argument list is not a contract failure but an InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Guard.NotNull());
        }

        [Fact]
        public void Empty_and_NullOrEmpty_differ_on_null()
        {
            // NullOrEmpty passes on null whereas Empty rejects it; Empty accepts an empty array
            // and rejects one with elements.
            Guard.NullOrEmpty((string)null);
            Assert.Throws<ContractFailedException>(() => Guard.Empty((string)null));
            Guard.Empty(new int[0]);
            Assert.Throws<ContractFailedException>(() => Guard.Empty(new[] { 1 }));
        }

        [Fact]
        public void That_Satisfy_checks_every_value_of_an_array()
        {
            Guard.That(1, 2, 3).Satisfy(v => v > 0);
            Assert.Throws<ContractFailedException>(() => Guard.That(1, -2, 3).Satisfy(v => v > 0));
            Assert.Throws<ContractFailedException>(() => Guard.That(-1, "x").Satisfy(v => v > 0));
        }
    }
}
