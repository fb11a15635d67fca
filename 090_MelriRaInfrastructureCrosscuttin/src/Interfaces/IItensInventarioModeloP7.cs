/*
 * Read-only contract for a P7 item row; Barras, Ncm and the classification live only on the
 * implementing class.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces
{
    public interface IItensInventarioModeloP7 : IRegistro
    {
        string Codigo { get; }
        string Descricao { get; }
        decimal Quantidade { get; }
        decimal PrecoInventario { get; }
        string UnidadeMedida { get; }
        decimal Total { get; }
        decimal Aliquota { get; }
        string Tributacao { get; }
    }
}
