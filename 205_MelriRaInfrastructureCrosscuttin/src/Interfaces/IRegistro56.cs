/*
 * Declares an item entry with vehicle fields, identified by a CNPJ-or-CPF string. Numero is an int
 * here. TipoDeOperacao is an enum, and the dealer CNPJ, IPI rate and chassis are extra fields.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro56 : IRegistro
    {
        string Cnpjcpf { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        int Numero { get; set; }
        int Cfop { get; set; }
        int Cst { get; set; }
        int NumeroDoItem { get; set; }
        string CodigoDoProdutoOuServico { get; set; }
        TipoDeOperacao TipoDeOperacao { get; set; }
        string CnpjDaConcessionaria { get; set; }
        decimal AliquotaDoIpi { get; set; }
        string Chassi { get; set; }
    }
}
