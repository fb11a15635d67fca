/*
 * Holds the key of a referenced fiscal document, set fluently through Criar and ComChave, and
 * renders it as TX2 lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ConstrainedExecution;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class DocumentosFiscaisReferenciados
    {
        private DocumentosFiscaisReferenciados()
        {

        }

        public static DocumentosFiscaisReferenciados Criar()
        {
            return new DocumentosFiscaisReferenciados();
        }

        public DocumentosFiscaisReferenciados ComChave(string chave)
        {
            ChaveNFSe = chave;
            return this;
        }

        public string ChaveNFSe { get; protected set; }
        
        public IEnumerable<string> Obter()
        {
            var linhasDocumentosFiscaisReferenciados = new List<string>();
            
            // Writes one block per public property found by reflection. With only ChaveNFSe
            // declared, this yields INCLUIRREFERENCIA, ChaveNFSe=value and SALVARREFERENCIA. An
            // unset key prints as "ChaveNFSe=" with nothing after the sign. Any further public
            // property gets its own three-line block.
            foreach (var prop in GetType().GetProperties().ToList())
            {
                linhasDocumentosFiscaisReferenciados.Add("INCLUIRREFERENCIA");
                linhasDocumentosFiscaisReferenciados.Add($"{prop.Name}={prop.GetValue(this)}");
                linhasDocumentosFiscaisReferenciados.Add("SALVARREFERENCIA");
            }

            return linhasDocumentosFiscaisReferenciados;
        }
    }
}
