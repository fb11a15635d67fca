namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe.Interfaces
{
    /// <summary>
    /// Result of the card transaction, reported to the payment validator after the payment.
    /// </summary>
    public interface IVfpeEnviarStatusPagamentoParametro
    {
        string CodigoAutorizacao { get; }
        string Bin { get; }
        string DonoCartao { get; }
        string InstituicaoFinanceira { get; }
        int Parcelas { get; }
        string CodigoPagamento { get; }
        decimal ValorPagamento { get; }
        string Tipo { get; }
        string UltimosQuatroDigitos { get; }
    }
}
