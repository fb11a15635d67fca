/*
 * Stores the XML of fiscal movements as XmlMovimentacao entries when movement events are handled.
 * When a document is authorized with an authorized history, its files are moved in the background
 * and its XML is stored. When an electronic coupon is confirmed, the coupon XML is stored. Both
 * cancellation handlers store the cancellation XML flagged as a cancellation event, then find
 * every stored entry with the same access key and mark each one cancelled. The only state held is
 * the two repositories injected through the constructor.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Threading;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class XmlMovimentacaoHandler :
        IDomainEventHandler<Events.MovimentacoesEv.AutorizouDocumentoFiscalEvent>,
        IDomainEventHandler<Events.MovimentacoesEv.CancelouDocumentoFiscalEvent>,
        IDomainEventHandler<Events.MovimentacoesEv.EfetivouCupomFiscalEletronicoEvent>,
        IDomainEventHandler<Events.MovimentacoesEv.CancelouCupomFiscalEletronicoEvent>
    {
        private readonly IXmlMovimentacaoRepositoryWrite _xmlMovimentacaoRepositoryWrite;
        private readonly IXmlMovimentacaoRepositoryRead _xmlMovimentacaoRepositoryRead;

        public XmlMovimentacaoHandler(IXmlMovimentacaoRepositoryWrite xmlMovimentacaoRepositoryWrite, IXmlMovimentacaoRepositoryRead xmlMovimentacaoRepositoryRead)
        {
            _xmlMovimentacaoRepositoryWrite = xmlMovimentacaoRepositoryWrite;
            _xmlMovimentacaoRepositoryRead = xmlMovimentacaoRepositoryRead;
        }

        public void Handle(Events.MovimentacoesEv.AutorizouDocumentoFiscalEvent domainEvent)
        {
            // Only an authorized history carries the Xml stored below. Any other history kind
            // leaves this event with no effect.
            if (domainEvent.Entity.Historico is Aggregates.MovimentacoesAgg.HistoricoAutorizado)
            {
                SalvarXmlArquivo(domainEvent.Entity);

                // The type test above ensures the as-cast succeeds, so the Xml passed is the
                // authorized history's own.
                SalvarXmlColecao(domainEvent.Entity.DataHoraEmissao, domainEvent.Entity.ChaveAcesso, (domainEvent.Entity.Historico as Aggregates.MovimentacoesAgg.HistoricoAutorizado)?.Xml, domainEvent.Entity.Tipo);
            }
        }

        /// <summary>
        /// The work runs on a new thread that is started and never joined, so Handle returns before
        /// the files move. Any exception inside is caught and dropped, so a failed move does not
        /// stop the XML from being stored.
        /// </summary>
        private static void SalvarXmlArquivo(Movimentacao movimentacao)
        {
            new Thread(() =>
            {
                var cnpj = HelperString.RemoveCaracteresAlfanumerico(movimentacao.Empresa.CpfCnpj);
                var caminhoXml = new GeradorArquivos(cnpj);

                try
                {
                    var chaveAcesso = movimentacao.ObterChaveAcesso();  
                    var nomeArquivo = string.Format("{0}-NFe.xml", chaveAcesso);
                    var nomeArquivoEvento = string.Format("{0}-procNFe.xml", chaveAcesso);

                    var dataEmissaoXml = movimentacao.DataHoraEmissao;
                    // The folder name is the four-digit year followed by the two-digit month of
                    // emission, so all files from one month share a folder.
                    var pastaAnoMes = dataEmissaoXml.ToString("yyyyMM");

                    var xml = caminhoXml.ObterPastaContingenciasRejeitadas(TipoDocumento.Movimentacao, pastaAnoMes);

                    // Both the document file and its procNFe counterpart, each named after the
                    // access key, are moved out of the folder returned by
                    // ObterPastaContingenciasRejeitadas.
                    caminhoXml.MoverXml(xml, "", nomeArquivo);
                    caminhoXml.MoverXml(xml, "", nomeArquivoEvento);
                }
                catch(Exception)
                {

                }
            }).Start();
        }

        /// <summary>
        /// The entry is built through the fluent factory and added in one call. eventoCancelamento
        /// defaults to false, and only the two cancellation handlers pass true.
        /// </summary>
        private void SalvarXmlColecao(DateTime dataEmissao, string chaveAcesso, string xml, TipoMovimentacao tipoMovimentacao, bool eventoCancelamento = false)
        {
            _xmlMovimentacaoRepositoryWrite.Add(
                FluentFactory<XmlMovimentacaoFactory>.Init()
                    .SetarData(dataEmissao)
                    .SetarChaveAcesso(chaveAcesso)
                    .SetarXml(xml)
                    .SetarTipoMovimentacao(tipoMovimentacao)
                    .SetarEventoCancelamento(eventoCancelamento)
                    .Criar()
            );
        }

        public void Handle(Events.MovimentacoesEv.CancelouDocumentoFiscalEvent domainEvent)
        {
            // Nothing is stored or updated unless the entity converts to
            // IDocumentoFiscalEletronico and has a non-empty access key.
            var documentoFiscalEletronico = HelperObject.To<IDocumentoFiscalEletronico>(domainEvent.Entity);

            string chaveAcesso = null;

            if (documentoFiscalEletronico != null)
                chaveAcesso = documentoFiscalEletronico.ChaveAcesso;

            if (string.IsNullOrEmpty(chaveAcesso))
                return;

            var geradorArquivos = new GeradorArquivos(domainEvent.Entity.Empresa.CpfCnpj);
            var xmlEvento = geradorArquivos.ObterXmlEventoCancelamento(chaveAcesso) ?? string.Empty;

            if (HelperObject.IsNull(xmlEvento))
                return;

            SalvarXmlColecao(domainEvent.Entity.DataHoraEmissao, chaveAcesso, xmlEvento, domainEvent.Entity.Tipo, true);

            var movimentacaoDocumentoFiscalEletronicoSpecification = XmlMovimentacaoSpecification
                .PorChaveAcesso(chaveAcesso);

            // ToListEmptyWhenNull turns a null result from Find into an empty loop rather than an
            // exception.
            foreach (var xmlMovimentacao in HelperIEnumerable.ToListEmptyWhenNull(_xmlMovimentacaoRepositoryRead.Find(movimentacaoDocumentoFiscalEletronicoSpecification)))
            {
                xmlMovimentacao.SetarCancelada();
                _xmlMovimentacaoRepositoryWrite.Update(xmlMovimentacao);
            }
        }

        public void Handle(Events.MovimentacoesEv.EfetivouCupomFiscalEletronicoEvent domainEvent)
        {
            // The stored key is the value HelperString.ExtrairChaveDfe derives from the entity's
            // access key, not the raw value.
            SalvarXmlColecao(domainEvent.Entity.DataHoraEmissao, HelperString.ExtrairChaveDfe(domainEvent.Entity.ChaveAcesso), domainEvent.Entity.XmlTexto, domainEvent.Entity.Tipo);
        }

        public void Handle(Events.MovimentacoesEv.CancelouCupomFiscalEletronicoEvent domainEvent)
        {
            SalvarXmlColecao(domainEvent.Entity.DataHoraEmissao, HelperString.ExtrairChaveDfe(domainEvent.Entity.ChaveAcesso), domainEvent.Entity.XmlTextoCancelamento, domainEvent.Entity.Tipo, true);

            var movimentacaoDocumentoFiscalEletronicoSpecification = XmlMovimentacaoSpecification
                .PorChaveAcesso(HelperString.ApenasNumeros(domainEvent.Entity.ChaveAcesso));

            // Each matching entry is marked cancelled and written back with its own Update call.
            foreach (var xmlMovimentacao in _xmlMovimentacaoRepositoryRead.Find(movimentacaoDocumentoFiscalEletronicoSpecification))
            {
                xmlMovimentacao.SetarCancelada();
                _xmlMovimentacaoRepositoryWrite.Update(xmlMovimentacao);
            }
        }
    }
}
