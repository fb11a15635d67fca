/*
 * Read-only contract for an AlterdataContabil item row; with getters only, implementations fix
 * values through their own constructors or setters.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces
{
    public interface IItensInventarioModeloAlterdataContabil : IRegistro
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
