namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    /// <summary>
    /// One bank slip to issue: payee, payer, account, dates, amounts, document and instalment,
    /// the bank's number for it (nosso número) and whether it asks for a write-off or a new due
    /// date.
    /// </summary>
    public interface IBoletoProxy
    {
        IPessoaBoletoProxy Cedente { get; }
        IPessoaBoletoProxy Sacado { get; }
        IContaBoletoProxy ContaBoleto { get; }
        System.DateTime DataEfetivacao { get; }
        System.DateTime DataEmissao { get; }
        System.DateTime DataVencimento { get; }
        System.DateTime DataProcessamento { get; }
        string IdentificacaoTituloNaEmpresa { get; }
        decimal Valor { get; }
        decimal ValorJurosMora { get; }
        decimal ValorMulta { get; }
        string Documento { get; }
        int Ordem { get; }
        string NossoNumero { get; }
        bool SolicitacaoDeBaixa { get; }
        bool AlteracaoVencimento { get; }
    }
}
