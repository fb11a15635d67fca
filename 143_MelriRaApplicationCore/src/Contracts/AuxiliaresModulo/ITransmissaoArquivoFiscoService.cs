/*
 * Generic contract to sign and store a fiscal file of type T, then transmit it for a string
 * result.
 */
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ITransmissaoArquivoFiscoService<T>
    {
        T Assinar(T reducaoZ);
        void Salvar(T reducaoZ);
        Task<string> Transmitir();
    }
}
