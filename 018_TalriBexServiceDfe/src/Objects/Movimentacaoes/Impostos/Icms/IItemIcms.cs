/*
 * Extends the ICMS rule data of IIcms with the money amounts for each item: calculation base, tax,
 * substitution tax and deferral.
 */
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes.Impostos.Icms
{
    public interface IItemIcms : IIcms
    {
        decimal ValorBaseDeCalculo { get; }
        decimal Valor { get; }
        decimal ValorSt { get; }
        decimal ValorDiferimento { get; }
    }
}
