/*
 * Generic contract that takes a value of type T and returns a string synchronously.
 */
namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IConsultaArquivoFiscoService<T>
    {
        string Consultar(T envio);
    }
}
