/*
 * Looks up the prescriber document type that matches a prescriber code.
 */
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public static class DocumentosPrescritor
    {
        private static readonly IReadOnlyCollection<DocumentoPrescritor> _dados = new HashSet<DocumentoPrescritor>
        {
            new COREN(), new CRM(), new CRMV(), new CRO(), new RMS(), new CBO()
        }; 
        /// <summary>
        /// Returns null when no entry has the code. The six entries use the distinct codes 1 to 6,
        /// so at most one matches.
        /// </summary>
        public static DocumentoPrescritor Obter(int codigo) => _dados.FirstOrDefault(x => x.CodigoDocumentoPrescritor == codigo);
    }
}
