/*
 * Read-only contract for an Elgin record: CodigoBarra, Descricao and PrecoVenda on top of
 * IRegistro.
 */
using MelriRa.Infrastructure.Crosscutting.File;
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Elgin
{
    public interface IElgin : IRegistro
    {
        string CodigoBarra { get; }

        string Descricao { get; }

        decimal PrecoVenda { get; }
    }
}
