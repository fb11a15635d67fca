/*
 * Declares one item of a type 76 style service document. The item is keyed by CNPJ-or-CPF, model,
 * series, subseries and int number. AliquotaDoIcms is an int, and Cnpjmf and CodigoNumeroTerminal
 * are free strings.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro77 : IRegistro
    {
        string Cnpjcpf { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        string Subserie { get; set; }
        int Numero { get; set; }
        int Cfop { get; set; }
        TipoDeReceita TipoDeReceita { get; set; }
        int NumeroDoItem { get; set; }
        string CodigoDoServico { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorDoServico { get; set; }
        decimal ValorDoDescontoDespesaAcessoria { get; set; }
        decimal BaseDeCalculoDoIcms { get; set; }
        int AliquotaDoIcms { get; set; }
        string Cnpjmf { get; set; }
        string CodigoNumeroTerminal { get; set; }
    }
}
