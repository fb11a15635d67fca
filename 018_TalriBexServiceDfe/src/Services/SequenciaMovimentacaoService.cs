/*
 * Finds the highest-numbered NFC-e and NF-e documents in the XML context and reports each one's
 * series and number as the current point of its numbering sequence. A document type is reported
 * only when at least one document of that type exists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;

namespace TalriBex.ServiceDfe.Services
{
    public class SequenciaMovimentacaoService : ISequenciaMovimentacaoService
    {
        #region Parâmetros

        private readonly XmlDfeContext _xmlDfeContext;
        
        #endregion

        #region Construtores

        public SequenciaMovimentacaoService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }
        
        #endregion
        
        #region Assinaturas

        /// <summary>
        /// Método para obter as sequências de movimentações.
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<MovimentacaoNumeracao>> ObterListaDeSequenciasMovimentacoes()
        {
            // Sorting ascending by nNF and taking the last element gives the highest number, or
            // null when there are no documents. The sort spans all series together. With series 1
            // number 50 and series 2 number 10, a single entry for series 1 and number 50 results.
            var maiorNumeroNFC = _xmlDfeContext.ObterNfces().OrderBy(n => n.InfNFe.Ide.nNF).LastOrDefault();
            var maiorNumeroNFe = _xmlDfeContext.ObterNfes(true, true).OrderBy(n => n.InfNFe.Ide.nNF).LastOrDefault();

            var retorno = new List<MovimentacaoNumeracao>();

            if (maiorNumeroNFC != null)
            {
                retorno.Add(new MovimentacaoNumeracao(TipoSequenciaMovimentacao.NFCe, 
                    maiorNumeroNFC.InfNFe.Ide.serie, maiorNumeroNFC.InfNFe.Ide.nNF));
            }
            
            if (maiorNumeroNFe != null)
            {
                retorno.Add(new MovimentacaoNumeracao(TipoSequenciaMovimentacao.NFe, maiorNumeroNFe.InfNFe.Ide.serie, 
                    maiorNumeroNFe.InfNFe.Ide.nNF));
            }

            // The list holds zero, one or two entries, with the NFC-e entry first when both are
            // present.
            return await Task.FromResult(retorno);
        }

        #endregion
        
    }
}
