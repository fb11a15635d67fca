/*
 * Specializes the shared electronic fiscal document flow for consumer invoices (Nfce). It builds
 * the emitter configuration from server settings, numbers documents, generates access keys and
 * draws lot sequences per company. It also picks synchronous or asynchronous lot sending from a
 * server setting. Each public entry point first calls Iniciar with a one-element list, rethrowing
 * any failure with the inner message appended. Only after that does it delegate to
 * DocumentoEletronicoNFeStrategyService, so Iniciar has to succeed before the strategy service is
 * used. Offline contingency differs from the other entry points: it reloads server settings with
 * the NFC-e emission type overridden to 9.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Dto.Shared;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Services.Movimentacoes.Impressao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    // ReSharper disable once ClassCanBeSealed.Global
    [DoNotVirtualize]
    public class NotaFiscalConsumidorEletronicaService : DocumentoFiscalEletronicoService, INotaFiscalConsumidorEletronicaService
    {
        /// <summary>
        /// Source of the next document numbers and of separate lot counters for sending,
        /// cancellation and financial reconciliation.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite;
        /// <summary>
        /// Read only when the configuration is reloaded for offline contingency.
        /// </summary>
        private readonly IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite;

        /// <summary>
        /// Gets the state IBGE code from the company's main address and the CNPJ from the company
        /// as a legal entity. The To conversions presume the address is an EnderecoHistorico and
        /// the company a JuridicaHistorico.
        /// </summary>
        protected override IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(PessoaHistorico empresa, TipoDocumento tipoDocumento)
        {
            return ObterConfiguracaoDocumentoEletronico(empresa.EnderecoPrincipal.To<EnderecoHistorico>().Municipio.Uf.CodigoIbge, empresa.To<JuridicaHistorico>().Cnpj);
        }

        protected override IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(int codigoIbge, string cnpj)
        {
            // Apart from the UF, CNPJ and document type, every value comes from
            // ConfiguracaoServidor at call time. A changed emission type or environment there
            // therefore changes the built facade. The certificate is looked up by thumbprint
            // together with the reference company as a string.
            var configuracaoFacade =
                ConfiguracaoFacadeFactory
                    .Init()
                    .SetarCodigoUfEmitente(codigoIbge)
                    .SetarCnpjEmitente(cnpj)
                    .SetarTipoAmbiente(ConfiguracaoServidor.NFe.TipoAmbiente.Valor)
                    .SetarTipoEmissao((int)ConfiguracaoServidor.NFe.ObterTipoEmissaoNFCe())
                    .SetarTipoDocumento(TipoDocumento.Nfce)
                    .SetarCSC(ConfiguracaoServidor.NFe.CSCCodigoSegurancaContribuinteNFCe.Valor)
                    .SetarIdentificadoCSC(ConfiguracaoServidor.NFe.IdentificadorCSCNFCe.Valor)
                    .SetarCertificadoDigital(
                        CertificadoDigitalFacadeFactory.Criar(
                            ConfiguracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor,
                            ConfiguracaoServidor.EmpresaReferencia.ToString()))
                    .SetarProxy(ConfiguracaoServidor.Geral.ObterProxy())
                    .SetarGerarNovosCodigosPagamentoNt2020006(ConfiguracaoServidor.NFe.GerarNovosCodigosPagamentoNt2020006)
                    .SetarGerarQRVersao3Nt2025001(ConfiguracaoServidor.NFe.GerarQRVersao3Nt2025001)
                    .SetarGerarCamposReferenteReformaTributariaConsumo(this.ConfiguracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo)
                    .Criar();

            return configuracaoFacade;
        }

        protected override void PreencherNumeroChaveAcesso(IEnumerable<IDocumentoFiscalEletronico> documentos)
        {
            // Persists each document right after its number and key are set, so later steps see
            // the stored values.
            foreach (var item in documentos)
            {

                //O número da nota deverá ser validado no hibrido e no client CAIXA.
                if (item.Numero == 0)
                    item.SetarNumero(sequenciaMovimentacaoRepositoryWrite.Proximo(item.SequenciaMovimentacaoReferencia));

                // The key is generated on every call with the current NFC-e emission type, so the
                // same document gets a different key in contingency than in normal emission.
                item.GerarChaveAcesso((int)ConfiguracaoServidor.NFe.ObterTipoEmissaoNFCe());

                // ReSharper disable once SuspiciousTypeConversion.Global
                this.movimentacaoRepositoryWrite.Update(item as Movimentacao);
            }
        }

        protected override long ObterSequenciaLoteDocumentoEletronico(ObjectId empresaReferencia)
        {
            // Lot numbers for sending come from a counter kept per company, separate from the
            // cancellation and reconciliation counters.
            return sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteNFCe>(empresaReferencia);
        }

        protected override long ObterSequenciaLoteConciliacaoFinanceira(ObjectId empresaReferencia)
        {
            return sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteConciliacaoFinanceira>(empresaReferencia);
        }

        protected override void EnviarLote(IList<IDocumentoFiscalEletronico> documentos, IUsuarioIdentity usuarioIdentity)
        {
            // Only the value 1 selects synchronous sending; 0, 2 or any other value falls through
            // to asynchronous.
            if (this.ConfiguracaoServidor.NFe.TipoEnvioLoteNFCe.Valor == 1)
            {
                this.EnviarLoteSincrono(documentos, usuarioIdentity);
            }
            else
            {
                this.EnviarLoteAssincrono(documentos, usuarioIdentity);
            }
        }

        protected override long ObterSequenciaLoteCancelamentoDocumentoEletronico(ObjectId empresaReferencia)
        {
            return sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteCancelamentoNFCe>(empresaReferencia);
        }

        /// <summary>
        /// The flag only changes the history text; the emission path is the same either way.
        /// </summary>
        public void EmitirEmContingenciaOffline(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity, bool emitidaEmContingenciaAutomaticamente = false)
        {
            try
            {
                // Unlike the other entry points, this passes a freshly loaded configuration
                // instead of null, so the NFC-e emission type used during Iniciar is 9.
                this.Iniciar(new List<IDocumentoFiscalEletronico>() {documento}, usuarioIdentity, this.RecarregarConfiguracoesServidor(usuarioIdentity, 9));
            }
            catch (Exception e)
            {

                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + e.Message, e);
            }
            // Runs only when Iniciar succeeded; failures there never reach the strategy service.
            this.DocumentoEletronicoNFeStrategyService.EmitirEmContingeciaOffline(documento);

            string observacaoHistorico = "Documento emitido em contingência";
            if (emitidaEmContingenciaAutomaticamente)
                observacaoHistorico = "Documento emitido em contingência automaticamente";

            // Records situation 14 with the user's name so the contingency issue shows in the
            // document's history.
            documento.AdicionarHistorico(
                HistoricoFactory.Init()
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarSituacaoMovimentacao(14)
                    .SetarObservacao(observacaoHistorico)
                    .Criar());
        }

        /// <summary>
        /// Loads the user's server configuration and overwrites the NFC-e emission type in that
        /// loaded object. The casts throw InvalidCastException if NFe is not an NFe or the field is
        /// not a ComboBox.
        /// </summary>
        private ConfiguracaoServidor RecarregarConfiguracoesServidor(IUsuarioIdentity usuario, int contingenciaOffline)
        {
            var configuracoesServidor = this.configuracaoServidorRepositoryRead.Get(usuario);
            
            ((ComboBox) ((NFe) configuracoesServidor.NFe).TipoEmissaoNFCe).SetarValor(contingenciaOffline);

            return configuracoesServidor;
        }

        public string GerarXmlNfceAssinado(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                this.Iniciar(new List<IDocumentoFiscalEletronico>() { documento }, usuarioIdentity, null);
            }
            catch (Exception e)
            {

                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: "+ e.Message, e);
            }

            // Each call draws a new lot number from the send counter, even though only signed XML
            // is returned and nothing is sent here.
            long idLote = this.ObterSequenciaLoteDocumentoEletronico(documento.Empresa.PessoaReferencia);
            return this.DocumentoEletronicoNFeStrategyService.GerarXmlEnvioLoteAssinado(documento, idLote);
        }

        public string GerarXmlCancelamentoNfceAssinado(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity,
            string justificativa)
        {
            try
            {
                this.Iniciar(new List<IDocumentoFiscalEletronico>() { documento }, usuarioIdentity, null);
            }
            catch (Exception e)
            {

                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + e.Message, e);
            }

            // Uses the send-lot counter, not the cancellation counter that
            // ObterSequenciaLoteCancelamentoDocumentoEletronico reads.
            var idLote = this.ObterSequenciaLoteDocumentoEletronico(documento.Empresa.PessoaReferencia);

            var facade = new CancelaDocumentoFacade(
                idLote.ToString(),
                documento.ChaveAcesso,
                documento.Historicos.OfType<HistoricoAutorizado>().LastOrDefault()?.NumeroProtocolo,
                justificativa
                );

            // Returns the signed cancellation XML built by the strategy service from the facade.
            return this.DocumentoEletronicoNFeStrategyService.GerarXmlCancelamentoAssinado(facade);
        }

        public void RecriarXmlProcessamento(IDocumentoFiscalEletronico documentoFiscalEletronico, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                this.Iniciar(new List<IDocumentoFiscalEletronico>() { documentoFiscalEletronico }, usuarioIdentity, null);
            }
            catch (Exception e)
            {

                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + e.Message, e);
            }
            // Rebuilds the processing XML only after the configuration has been initialized for
            // this document.
            this.DocumentoEletronicoNFeStrategyService.RecriarXmlProcessamento(documentoFiscalEletronico);
        }

        public void CriarXmlMovimentacaoConsultaSituacao(IDocumentoFiscalEletronico documentoFiscalEletronico, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                this.Iniciar(new List<IDocumentoFiscalEletronico>() { documentoFiscalEletronico }, usuarioIdentity, null);
            }
            catch (Exception e)
            {

                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + e.Message, e);
            }

            // Passes TipoDocumento.Nfce explicitly so the status query XML is built for the
            // consumer invoice model.
            this.DocumentoEletronicoNFeStrategyService.CriarXmlMovimentacaoConsultaSituacao(documentoFiscalEletronico, TipoDocumento.Nfce);
        }

    }
}
