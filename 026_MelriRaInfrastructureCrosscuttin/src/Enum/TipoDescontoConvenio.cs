namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How an agreement gives its discount.
    /// </summary>
    public enum TipoDescontoConvenio
    {
        Porcentagem = 0,
        PorValor = 1,
        ApenasCobranca = 2,
        Valor = 3,
        ValorFixo = 4,
        Percentual = 5
    }
}
