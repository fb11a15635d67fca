/*
 * Names the output file after a single UranoTop product, giving one file per product record.
 */
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Urano
{
    public class BalancaArquivoUranoTop : BalancaArquivoDefault
    {
        public override string Nome
        {
            // Builds "P" + the code from FormatarNumericoBalanca at width 5, passed through
            // CopiarTexto to 5 characters, + ".txt". UranoTop must be set before Nome is read, or
            // accessing CodigoInterno throws a NullReferenceException.
            get { return Path.Combine(CaminhoDoArquivo, "P" + HelperString.CopiarTexto(ArquivoBalanca.Functions.Formatos.FormatarNumericoBalanca(UranoTop.CodigoInterno, 5, true), Sentido.Esquerda, 5) + ".txt"); }
            set {}
        }

        public UranoTop UranoTop { get; set; }
    }
}
