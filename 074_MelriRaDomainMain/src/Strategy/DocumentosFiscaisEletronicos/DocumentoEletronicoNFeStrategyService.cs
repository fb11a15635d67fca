/*
 * Sends NF-e documents to the fiscal service facade and writes processing or authorized XML files
 * for them, signing a document first when it has no signature. Each operation that takes a
 * movement refills the inherited Estrategias list through AdicionarEstrategias. It then calls
 * Obter on the non-null strategies and passes the resulting documents to
 * DocumentoFiscalServiceFacade. Estrategias is state shared across calls: the batch sends and
 * every call through ExisteDocumentoNaEstrategia clear it first, but EmitirEmContingeciaOffline
 * and GerarXmlEnvioLoteAssinado only add to it. Status queries, cancellations and Econf calls go
 * straight to the facade.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.DFe.Classes.Enums.SituacaoNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.SituacaoNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MoreLinq;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    /// <summary>
    /// NF-e variant of the strategy service, relying on the base class for Estrategias,
    /// AdicionarEstrategias and DocumentoFiscalServiceFacade.
    /// </summary>
    public class DocumentoEletronicoNFeStrategyService : DocumentoEletronicoStrategyService
    {
        public DocumentoEletronicoNFeStrategyService(IDocumentoFiscalServiceFacade documentoFiscalServiceFacade) : base(documentoFiscalServiceFacade)
        {
        }

        public DocumentoEletronicoNFeStrategyService()
        {
        }

        public virtual ILoteRetornoFacade EnviarLote(IEnumerable<IDocumentoFiscalEletronico> movimentacoes, long idLote)
        {
            // Clearing first keeps strategies left by an earlier call out of this batch.
            Estrategias.Clear();
            foreach (var movimentacao in movimentacoes)
            {
                AdicionarEstrategias(movimentacao);
            }

            // Null strategies are dropped, so the batch can hold fewer documents than the
            // movements passed in; an empty input still reaches the facade with an empty list.
            var documentosNfe = Estrategias
                .Where(x => x != null)
                .Select(estrategia => estrategia.Obter())
                .ToList();

            return DocumentoFiscalServiceFacade.EnviarLote(documentosNfe, idLote);
        }

        /// <summary>
        /// Builds the batch exactly as EnviarLote does, but uses the facade's synchronous send,
        /// which returns a receipt instead of a batch result.
        /// </summary>
        public virtual IReciboRetornoFacade EnviarLoteSincrono(IEnumerable<IDocumentoFiscalEletronico> movimentacoes, long idLote)
        {
            Estrategias.Clear();
            foreach (var movimentacao in movimentacoes)
            {
                AdicionarEstrategias(movimentacao);
            }

            var documentosNfe = Estrategias
                .Where(x => x != null)
                .Select(estrategia => estrategia.Obter())
                .ToList();

            return DocumentoFiscalServiceFacade.EnviarLoteSincrono(documentosNfe, idLote);
        }

        public virtual IReciboRetornoFacade ConsultarSituacaoLote(IConsultaSituacaoLoteFacade consultaSituacaoLoteFacade)
        {
            return DocumentoFiscalServiceFacade.ConsultarSituacaoLote(consultaSituacaoLoteFacade);
        }

        public virtual IRetornoConsultaSituacaoFacade ConsultarSituacao(IDocumentoFiscalEletronico documentoFiscalEletronico)
        {
            // After this call Estrategias holds only this movement's strategies; the query itself
            // uses the movement's ChaveAcesso.
            var documento = ExisteDocumentoNaEstrategia(documentoFiscalEletronico);
            return DocumentoFiscalServiceFacade.ConsultarSituacao(documentoFiscalEletronico.ChaveAcesso);
        }

        public virtual IRetornoConsultaSituacaoFacade ConsultarSituacao(string chaveAcesso)
        {
            return DocumentoFiscalServiceFacade.ConsultarSituacao(chaveAcesso);
        }

        /// <summary>
        /// Replaces the shared list with this movement's strategies and returns the document from
        /// the first non-null one, or null when there is none.
        /// </summary>
        private IDocumentoFiscalBaseFacade ExisteDocumentoNaEstrategia(IDocumentoFiscalEletronico movimentacao)
        {
            Estrategias.Clear();
            AdicionarEstrategias(movimentacao);

            var estrategia = Estrategias.FirstOrDefault(x => x != null);

            if (estrategia == null)
            {
                return null;
            }
            return estrategia.Obter();
        }

        public virtual void RecriarXmlProcessamento(IDocumentoFiscalEletronico documentoFiscalEletronico)
        {
            // The document must be an IDocumentoFiscalCoreFacade; any other type makes the cast
            // throw InvalidCastException.
            var documentoNfe = ((IDocumentoFiscalCoreFacade)ExisteDocumentoNaEstrategia(documentoFiscalEletronico)).Obter<NFe>();

            // Signing happens only when no signature exists, so an already signed NF-e keeps its
            // signature.
            if (HelperObject.IsNull(documentoNfe.Signature))
            {
                // The signature covers the InfNFe element identified by stringId, using the
                // certificate from the NF-e configuration.
                var assinatura = AssinaturaDigital.Assinar(documentoNfe, documentoNfe.InfNFe.stringId, DocumentoFiscalServiceFacade.ConfiguracaoFacade.Obter<ConfiguracaoNfe>().CertificadoDigital);
                documentoNfe.Signature = assinatura;

                // When infNFeSupl is present, it receives the same signature and the configured
                // certificate.
                if (documentoNfe.infNFeSupl != null)
                    documentoNfe.infNFeSupl.AdicionarSignature(assinatura);

                if (documentoNfe.infNFeSupl != null)
                    documentoNfe.infNFeSupl.AdicionarCertificadoDigital(DocumentoFiscalServiceFacade.ConfiguracaoFacade.Obter<ConfiguracaoNfe>().CertificadoDigital);
            }

            // The file is written under the company's CpfCnpj, with a name derived from the access
            // key.
            var gerador = new GeradorArquivos(documentoFiscalEletronico.Empresa.CpfCnpj);
            var nomeArquivo = documentoNfe.ObterNomeDoArquivo(documentoFiscalEletronico.ChaveAcesso);
            gerador.GerarArquivoProcessamento(nomeArquivo, documentoNfe);
        }

        public virtual IRetornoEnvioEventoFacade Cancelar(ICancelaDocumentoFacade cancelaDocumentoFacade)
        {
            // The plain cancellation path is taken when HelperObject.IsExactlyObject accepts the
            // argument as CancelaDocumentoFacade; every other ICancelaDocumentoFacade goes to
            // cancellation by substitution.
            if (HelperObject.IsExactlyObject<CancelaDocumentoFacade>(cancelaDocumentoFacade))
            {
                return DocumentoFiscalServiceFacade.CancelarDocumento(cancelaDocumentoFacade);
            }
            else
            {
                return DocumentoFiscalServiceFacade.CancelarDocumentoPorSubstituicao(cancelaDocumentoFacade);
            }

        }

        public virtual IRetornoEnvioEventoFacade CriarEconf(IEconfFacade econfFacade)
        {
            return DocumentoFiscalServiceFacade.CriarEconf(econfFacade);
        }

        public virtual IRetornoEnvioEventoFacade CriarEconfCancelamento(IEconfFacade econfFacade)
        {
            return DocumentoFiscalServiceFacade.CriarEconfCancelamento(econfFacade);
        }

        public virtual void EmitirEmContingeciaOffline(IDocumentoFiscalEletronico documentoFiscal)
        {
            // There is no Clear here, so strategies from earlier calls stay in the list and the
            // first non-null one wins; with none, null is passed to the facade.
            AdicionarEstrategias(documentoFiscal);
            var documentoFiscalEmalue = Estrategias.Where(x => x != null).Select(estrategia => estrategia.Obter()).FirstOrDefault();
            DocumentoFiscalServiceFacade.EmitirEmContingenciaOffline(documentoFiscalEmalue);
        }

        public virtual string GerarXmlEnvioLoteAssinado(IDocumentoFiscalEletronico documentoFiscal, long idLote)
        {
            // Like the offline emission, this appends to Estrategias without clearing it and signs
            // the first document the list yields.
            AdicionarEstrategias(documentoFiscal);
            var documentoNFe = Estrategias.Where(x => x != null).Select(estrategia => estrategia.Obter()).FirstOrDefault();
            return DocumentoFiscalServiceFacade.GerarXmlEnvioLoteAssinado(documentoNFe, idLote);
        }

        public virtual string GerarXmlCancelamentoAssinado(ICancelaDocumentoFacade cancelaDocumentoFacade)
        {
            return DocumentoFiscalServiceFacade.GerarXmlCancelamentoAssinado(cancelaDocumentoFacade);
        }

        public virtual void CriarXmlMovimentacaoConsultaSituacao(IDocumentoFiscalEletronico documentoFiscalEletronico, TipoDocumento tipoDocumento)
        {
            try
            {
                var chaveAcesso = documentoFiscalEletronico.ChaveAcesso;

                var geradorArquivos = new GeradorArquivos(documentoFiscalEletronico.Empresa.CpfCnpj);

                // Reads the stored status-query response for this access key; when none is read,
                // the method returns without writing anything.
                var consulta = geradorArquivos.LerArquivoConsultaSituacao<RetConsSitNFe>(RetConsSitNFe.ObterNomeDoArquivo(chaveAcesso));

                if (HelperObject.IsNull(consulta))
                    return;

                // Only the first protocol is used; FirstOrDefault gives null for an empty list.
                var protNFe = consulta.ProtNFe.FirstOrDefault();

                var documentoNfe = ((IDocumentoFiscalCoreFacade) ExisteDocumentoNaEstrategia(documentoFiscalEletronico)).Obter<NFe>();

                // Signing is repeated here the same way as in RecriarXmlProcessamento, so the
                // authorized file carries a signed NF-e.
                if (HelperObject.IsNull(documentoNfe.Signature))
                {
                    var assinatura = AssinaturaDigital.Assinar(documentoNfe, documentoNfe.InfNFe.stringId, DocumentoFiscalServiceFacade.ConfiguracaoFacade.Obter<ConfiguracaoNfe>().CertificadoDigital);
                    documentoNfe.Signature = assinatura;

                    if (documentoNfe.infNFeSupl != null)
                        documentoNfe.infNFeSupl.AdicionarSignature(assinatura);

                    if (documentoNfe.infNFeSupl != null)
                        documentoNfe.infNFeSupl.AdicionarCertificadoDigital(DocumentoFiscalServiceFacade.ConfiguracaoFacade.Obter<ConfiguracaoNfe>().CertificadoDigital);
                }

                // The authorized file pairs the protocol from the stored response with the signed
                // NF-e.
                var nfeProc = new NFeProc {protNFe = protNFe, NFe = documentoNfe};

                geradorArquivos.GerarArquivoAutorizado(nfeProc.ObterNomeDoArquivo(chaveAcesso), nfeProc, tipoDocumento, chaveAcesso);
            }
            catch (System.Exception)
            {
                // Any failure, whether reading, signing or writing, is replaced by one generic
                // message and the original exception is not kept.
                throw new System.Exception("Ocorreu um erro ao realizar a consulta do documento.");
            }
        }
    }
}
