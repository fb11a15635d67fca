using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.File
{
    /// <summary>
    /// A text file made of records, written by Salvar.
    /// </summary>
    public interface IArquivoDefault
    {
        IList<string> ConteudoDoArquivo { get; set; }

        void Salvar();
    }
}
