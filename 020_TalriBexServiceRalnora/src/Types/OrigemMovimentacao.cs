namespace TalriBex.ServiceRalnora.Types
{
    /// <summary>
    /// The values are not in numeric order. The numbers themselves are what gets stored, so do not
    /// renumber them.
    /// </summary>
    public enum OrigemMovimentacao
    {
        NotaFiscalEletronicaSaida = 10,
        NotaFiscalEletronicaEntrada = 5,
        NotaFiscalDeVendaConsumidorFinal = 11,
        Compra = 4
    }
}
