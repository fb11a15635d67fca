/*
 * Read-only contract for a Sweda record: CodigoBarra, Descricao, PrecoVenda, PrecoVarejo, Ncm and
 * Origem, extending IRegistro.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Interfaces.Sweda
{
    using MelriRa.Infrastructure.Crosscutting.File;

    public interface ISweda : IRegistro
    {
        string CodigoBarra { get; }

        string Descricao { get; }

        decimal PrecoVenda { get; }

        decimal PrecoVarejo { get; }

        int Ncm { get; }

        int Origem { get; }
    }
}
