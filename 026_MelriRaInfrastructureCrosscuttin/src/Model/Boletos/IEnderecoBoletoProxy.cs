namespace MelriRa.Infrastructure.Crosscutting.Model.Boletos
{
    /// <summary>
    /// The billing address printed on a bank slip.
    /// </summary>
    public interface IEnderecoBoletoProxy
    {
        string Logradouro { get; }
        string Bairro { get; }
        string Municipio { get; }
        string CEP { get; }
        string Complemento { get; }
        string Numero { get; }
        string UF { get; }
        string Email { get; }
    }
}
