/*
 * Projects a movement's IdentificacaoNfe data onto a DocumentoFiscalEletronicoConversao. The
 * public extension sets the DANFE print type, the buyer-presence and consumer-operation indicators
 * (as enum names) and the substitute-taxpayer IE, registers each person allowed to obtain the XML
 * by document number, then adds at most one referenced access key.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;
using TalriBex.ServiceRalnora.Objects.Movimentacoes.Referenciadas;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkRalnora.Projections.Movimentacoes.Base
{
    public static class DocumentoFiscalEletronicoProjection
    {
        public static void ProjetarDocumentoFiscalEletronico(this DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, Movimentacao movimentacao)
        {
            var identificacaoNfe = movimentacao.IdentificacaoNfe;

            documentoFiscalEletronicoConversao.SetarDocumentoFiscalEletronico(
                identificacaoNfe.TipoImpressaoDanfe.GetNameEnum(), 
                identificacaoNfe.IndicadorPresencaComprador.GetNameEnum(), 
                identificacaoNfe.IeSubstitutoTributario, 
                identificacaoNfe.IndicadorOperacaoConsumidor.GetNameEnum(),
                string.Empty);
            
            // Each entry adds one authorization; an empty collection adds none.
            foreach (var pessoaDownloadNfe in identificacaoNfe.PessoasDownloadsNfe)
            {
                documentoFiscalEletronicoConversao.AdicionarPessoaAutorizadaObterXmlNfe(pessoaDownloadNfe.NumeroDocumento);
            }

            SetarDocumentoFiscalReferenciado(documentoFiscalEletronicoConversao, movimentacao.Referenciadas);
        }

        private static void SetarDocumentoFiscalReferenciado(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, IEnumerable<Referenciada> referenciadas)
        {
            // Only the first ChaveDeAcessoReferenciada among the referenced documents is used;
            // OfType filters out other reference types, and any further keys are dropped.
            SetarDocumentoFiscalReferenciadoChaveDeAcesso(documentoFiscalEletronicoConversao, referenciadas.OfType<ChaveDeAcessoReferenciada>().FirstOrDefault());
        }

        private static void SetarDocumentoFiscalReferenciadoChaveDeAcesso(DocumentoFiscalEletronicoConversao documentoFiscalEletronicoConversao, ChaveDeAcessoReferenciada chaveAcessoReferenciada)
        {
            // FirstOrDefault yields null when no key reference exists, so nothing is added.
            if (chaveAcessoReferenciada.IsNull())
            {
                return;
            }

            documentoFiscalEletronicoConversao.AdicionarChaveAcessoReferenciado(chaveAcessoReferenciada.ChaveDeAcesso, 0);
        }
    }
}
