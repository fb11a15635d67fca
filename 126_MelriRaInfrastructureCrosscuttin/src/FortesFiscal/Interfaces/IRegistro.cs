/*
 * Contract for a record exposing its type code and text line.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces
{
    public interface IRegistro
    {
        string Tipo { get; }

        string ObterLinha();
    }
}
