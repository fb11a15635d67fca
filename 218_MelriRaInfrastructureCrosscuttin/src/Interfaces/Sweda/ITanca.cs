/*
 * Read-only contract for a Tanca record: CodigoBarra, Descricao and PrecoVenda, extending
 * IRegistro.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Sweda
{
    using MelriRa.Infrastructure.Crosscutting.File;

    public interface ITanca : IRegistro
    {
        string CodigoBarra { get; }

        string Descricao { get; }

        decimal PrecoVenda { get; }
    }
}
