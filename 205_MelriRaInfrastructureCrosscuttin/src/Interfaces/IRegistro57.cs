/*
 * Declares an item entry that adds a product lot number, identified by CNPJ, state registration,
 * model, series, int number, CFOP, CST and item.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro57 : IRegistro
    {
        string Cnpj { get; set; }
        string InscricaoEstadual { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        int Numero { get; set; }
        int Cfop { get; set; }
        int Cst { get; set; }
        int NumeroDoItem { get; set; }
        string CodigoDoProduto { get; set; }
        string NumeroDoLoteDoProduto { get; set; }
    }
}
