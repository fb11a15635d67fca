/*
 * Unlike the other record interfaces here, this one does not extend IRegistro.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Filizola
{
    public interface IFilizolaDepartamento
    {
        string Codigo { get; }
        string Descricao { get; }
    }
}
