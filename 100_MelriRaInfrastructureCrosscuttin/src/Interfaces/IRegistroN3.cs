/*
 * Pairs an executable file name with its MD5 authentication code, both read-write.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroN3 : IRegistro
    {
        string CodigoDeAutenticacaoMd5 { get; set; }
        string NomeDoArquivoExecutavel { get; set; }
    }
}
