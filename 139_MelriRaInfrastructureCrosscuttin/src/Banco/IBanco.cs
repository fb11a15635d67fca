namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// A bank that collects slips: its FEBRABAN code, check digit and name, and its own rules for
    /// the slip's number (nosso número) and the bar code's free field.
    /// </summary>
    public interface IBanco
    {
        int Codigo { get; }
        string Digito { get; }
        string Nome { get; }

        void ValidaBoleto(Boleto.Boleto boleto);

        /// <summary>
        /// The nosso número as the slip prints it and the files carry it, with the bank's check
        /// digit where it has one.
        /// </summary>
        string FormataNossoNumero(Boleto.Boleto boleto);

        /// <summary>
        /// Sets the slip's printed nosso número before a report reads it.
        /// </summary>
        void FormataNossoNumeroImpressao(Boleto.Boleto boleto);

        /// <summary>
        /// The 25 digits of the bar code that the bank lays out for itself.
        /// </summary>
        string FormataCampoLivre(Boleto.Boleto boleto);
    }
}
