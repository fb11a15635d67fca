/*
 * Read-only contract for a Gertec record: CodigoBarra, Descricao and PrecoVenda, extending
 * IRegistro.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Gertec
{
    using MelriRa.Infrastructure.Crosscutting.File;

    public interface IGertec : IRegistro
    {
        string CodigoBarra { get; }

        string Descricao { get; }

        decimal PrecoVenda { get; }
    }
}
