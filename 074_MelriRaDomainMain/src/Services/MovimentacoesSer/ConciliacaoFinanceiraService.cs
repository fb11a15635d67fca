/*
 * Sends financial-reconciliation (e-Conf) events, and cancellations of those events, for an
 * electronic fiscal document that has already been issued. Each public call runs Iniciar with the
 * single document and user, draws the next per-company lot number, wraps the data in an
 * EconfFacade and returns whatever the NFe strategy service returns. The overrides give the base
 * class configuration built from server-wide NF-e settings and separate per-company sequence
 * counters. The document-numbering and lot-sending steps are no-ops.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.RetornosConcentrador;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.RetornosConcentrador.ENViarLoteEvento;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Wcf;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Cancelamento;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Inutilizacao;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Notifications;
using MelriRa.Infrastructure.Crosscutting.Strings;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Base;
using MelriRa.Infrastructure.Crosscutting.ValueObject.DFe.Base;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class ConciliacaoFinanceiraService : DocumentoFiscalEletronicoService, IConciliacaoFinanceiraService
    {
        /// <summary>
        /// Returns the next value of a per-company counter, where the generic type argument selects
        /// the counter kind, so each kind advances independently.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _repositorySequencias;

        #region CriarEconf - Consliaicao Financeira - Evento

        /// <summary>
        /// Builds and sends one reconciliation event; every payment field is passed through to the
        /// facade unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRetornoEnvioEventoFacade CriarEconf(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity, int indicadorPagamento, int tipoPagamento,
            string descricaoPagamento, decimal valorPagamento, DateTime dataPagamento, int sequenciaEvento, string cnpjEstabelecimentoProcessaPagamento, string ufEstabelecimentoProcessaPagamento,
            string cnpjAdministradoraCartao, int tipoBandeira, string codigoAutorizacao, string cnpjEstabelecimentoBeneficiarioPagamento, string ufEstabelecimentoBeneficiarioPagamento)
        {
            #region Obtem Paramentos Econf
            // A null document yields null rather than an exception; usuarioIdentity is not checked
            // here.
            if (documento.IsNull()) return null;

            try
            {
                // Runs before the lot number is drawn, so a configuration failure consumes no
                // sequence value.
                Iniciar(new List<IDocumentoFiscalEletronico>() { documento }, usuarioIdentity);
            }
            catch (Exception ex)
            {
                // The exception is rethrown with the cause's message appended after the prefix and
                // the cause kept as the inner exception.
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message, ex);
            }

            // Keyed by the issuing company's reference, so lots are numbered per company, not per
            // document.
            var sequenciaLoteEvento = ObterSequenciaLoteConciliacaoFinanceira(documento.Empresa.PessoaReferencia);
            // The lot number travels as decimal text, for example 42 becomes "42"; the null fills
            // the positional slot between the payment date and the event sequence.
            var facadeEconf = new EconfFacade(sequenciaLoteEvento.ToString(), documento.ChaveAcesso, indicadorPagamento, tipoPagamento, descricaoPagamento,
                valorPagamento, dataPagamento, null, sequenciaEvento, cnpjEstabelecimentoProcessaPagamento, ufEstabelecimentoProcessaPagamento,
                cnpjAdministradoraCartao, tipoBandeira, codigoAutorizacao, cnpjEstabelecimentoBeneficiarioPagamento, ufEstabelecimentoBeneficiarioPagamento);
            #endregion

            return DocumentoEletronicoNFeStrategyService.CriarEconf(facadeEconf);
        }

        /// <summary>
        /// Cancels an earlier reconciliation event identified by protocoloEventoOrigem, using the
        /// same null check, Iniciar call and lot counter as CriarEconf.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IRetornoEnvioEventoFacade CriarEconfCancelamento(IDocumentoFiscalEletronico documento, IUsuarioIdentity usuarioIdentity,
            string protocoloEventoOrigem, int sequenciaEvento)
        {
            #region Obtem Paramenteos Cancelamento
            if (documento.IsNull()) return null;

            try
            {
                Iniciar(new List<IDocumentoFiscalEletronico>() { documento }, usuarioIdentity);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message, ex);
            }

            var sequenciaLoteEvento = ObterSequenciaLoteConciliacaoFinanceira(documento.Empresa.PessoaReferencia);
            // Named arguments leave every payment field at the facade's defaults and set only the
            // lot, access key, event sequence and origin protocol.
            var facadeCancelamento = new EconfFacade(sequenciaLoteEvento.ToString(), documento.ChaveAcesso, sequenciaEvento: sequenciaEvento, protocoloEventoOrigem: protocoloEventoOrigem);
            #endregion

            return DocumentoEletronicoNFeStrategyService.CriarEconfCancelamento(facadeCancelamento);
        }

        #endregion

        /// <summary>
        /// Uses a reconciliation-only counter, separate from the NFC-e lot counters below.
        /// </summary>
        protected override long ObterSequenciaLoteConciliacaoFinanceira(ObjectId empresaReferencia)
        {
            return _repositorySequencias.Proximo<SequenciaLoteConciliacaoFinanceira>(empresaReferencia);
        }

        /// <summary>
        /// Left empty: the events use the access key the document already carries, so nothing is
        /// numbered here.
        /// </summary>
        protected override void PreencherNumeroChaveAcesso(IEnumerable<IDocumentoFiscalEletronico> documentos)
        {
        }
        /// <summary>
        /// Takes the UF IBGE code from the company's main address and the CNPJ from the company as
        /// a legal entity, then uses the requested document type.
        /// </summary>
        protected override IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(PessoaHistorico empresa, TipoDocumento tipoDocumento)
        {
            return ObterConfiguracaoDocumentoEletronico(empresa.EnderecoPrincipal.To<EnderecoHistorico>().Municipio.Uf.CodigoIbge, empresa.To<JuridicaHistorico>().Cnpj, tipoDocumento);
        }

        /// <summary>
        /// Combines the caller's UF, CNPJ and document type with server-wide settings: environment,
        /// NFC-e emission type, CSC and its identifier, the certificate found by thumbprint for the
        /// server's company reference, the proxy and three feature flags. Each Setar call returns
        /// the builder, and Criar produces the facade.
        /// </summary>
        private IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(int codigoIbge, string cnpj, TipoDocumento tipoDocumento)
        {
            return ConfiguracaoFacadeFactory.
                Init().
                SetarCodigoUfEmitente(codigoIbge).
                SetarCnpjEmitente(cnpj).
                SetarTipoAmbiente(ConfiguracaoServidor.NFe.TipoAmbiente.Valor).
                SetarTipoEmissao((int)ConfiguracaoServidor.NFe.ObterTipoEmissaoNFCe()).
                SetarTipoDocumento(tipoDocumento).
                SetarCSC(ConfiguracaoServidor.NFe.CSCCodigoSegurancaContribuinteNFCe.Valor).
                SetarIdentificadoCSC(ConfiguracaoServidor.NFe.IdentificadorCSCNFCe.Valor).
                SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(ConfiguracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor, ConfiguracaoServidor.EmpresaReferencia.ToString())).
                SetarProxy(ConfiguracaoServidor.Geral.ObterProxy()).
                SetarGerarNovosCodigosPagamentoNt2020006(ConfiguracaoServidor.NFe.GerarNovosCodigosPagamentoNt2020006).
                SetarGerarQRVersao3Nt2025001(ConfiguracaoServidor.NFe.GerarQRVersao3Nt2025001).
                SetarGerarCamposReferenteReformaTributariaConsumo(ConfiguracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo).
                Criar();
        }

        /// <summary>
        /// Fixes the document type at NFe for callers that pass only the UF and CNPJ.
        /// </summary>
        protected override IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(int codigoIbge, string cnpj)
        {
            return ObterConfiguracaoDocumentoEletronico(codigoIbge, cnpj, TipoDocumento.NFe);
        }

        /// <summary>
        /// Document lot numbers in the base flow come from the NFC-e lot counter.
        /// </summary>
        protected override long ObterSequenciaLoteDocumentoEletronico(ObjectId empresaReferencia)
        {
            return _repositorySequencias.Proximo<SequenciaLoteNFCe>(empresaReferencia);
        }

        /// <summary>
        /// Empty, so the base step that sends document lots does nothing here; events leave only
        /// through the CriarEconf methods.
        /// </summary>
        protected override void EnviarLote(IList<IDocumentoFiscalEletronico> documentos, IUsuarioIdentity usuarioIdentity) { }

        /// <summary>
        /// Cancellation lots draw from their own NFC-e cancellation counter.
        /// </summary>
        protected override long ObterSequenciaLoteCancelamentoDocumentoEletronico(ObjectId empresaReferencia)
        {
            return _repositorySequencias.Proximo<SequenciaLoteCancelamentoNFCe>(empresaReferencia);
        }
    }
}
