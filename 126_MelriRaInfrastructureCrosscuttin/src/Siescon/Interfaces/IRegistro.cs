/*
 * Contract for a record that renders itself as one text line.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Interfaces
{
    public interface IRegistro
    {
        string ObterLinha();
    }
}
