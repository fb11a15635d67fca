namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    /// <summary>
    /// A party of a bank slip (payee or payer): CPF/CNPJ, name, billing address and whether its
    /// slips may go to protest.
    /// </summary>
    public interface IPessoaBoletoProxy
    {
        string Documento { get; }
        string Nome { get; }
        IEnderecoBoletoProxy EnderecoBoleto { get; }
        bool NaoProtestar { get; }
    }
}
