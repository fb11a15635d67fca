/*
 * Cor subclass with no members of its own; its constructor passes the color code to the base
 * class.
 */
using MelriRa.Infrastructure.Crosscutting.Model;

namespace Otus.Infraestrutura.Models.Cores
{
    public class CorArquivosFiscaisEletronicos : Cor
    {
        public CorArquivosFiscaisEletronicos(string codigoCor)
            : base(codigoCor)
        {
        }
    }
}
