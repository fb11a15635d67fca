/*
 * Credit and debit operation kinds, with fixed values 3 and 4 and display descriptions.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public enum OperacaoRedePos
    {
        [DescricaoAttribute("Crédito")]
        Credito = 3,

        [DescricaoAttribute("Débito")]
        Debito = 4
    }
}
