/*
 * Declares the address and contact data that complements the type 10 record; every member is a
 * settable string.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro11 : IRegistro
    {
        string Logradouro { get; set; }
        string Numero { get; set; }
        string Complemento { get; set; }
        string Bairro { get; set; }
        string Cep { get; set; }
        string NomeDoContato { get; set; }
        string Telefone { get; set; }
    }
}
