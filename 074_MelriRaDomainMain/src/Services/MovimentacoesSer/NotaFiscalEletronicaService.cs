/*
 * Specializes the shared electronic fiscal document service for the NF-e ("Nota") document type.
 * It builds the emitter configuration from the company's state IBGE code, its CNPJ and the NF-e
 * server settings. It numbers documents that still have no number, generates their access keys and
 * saves them. It draws lot, cancellation and reconciliation numbers from separate per-company
 * sequences, and a server setting decides whether lots are sent synchronously or asynchronously.
 * The two public methods first run Iniciar on a one-document list, then hand the XML work to the
 * NF-e strategy service.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class NotaFiscalEletronicaService : DocumentoFiscalEletronicoService, INotaFiscalEletronicaService
    {
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;

        protected override IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(PessoaHistorico empresa, TipoDocumento tipoDocumento)
        {
            // The company must be a legal-entity record with a main address whose municipality and
            // UF are set, because the UF's IBGE code and the CNPJ are read through these casts.
            return CriarConfiguracaoDocumentoEletronico(empresa.EnderecoPrincipal.To<EnderecoHistorico>().Municipio.Uf.CodigoIbge, empresa.To<JuridicaHistorico>().Cnpj);
        }

        private IConfiguracaoFacade CriarConfiguracaoDocumentoEletronico(int codigoIbge, string cnpj)
        {
            // Only the UF code and CNPJ come from the caller; every other setting is read from the
            // NF-e server configuration. The document type is fixed to Nota, and the certificate
            // is located by its thumbprint together with the reference company id.
            return ConfiguracaoFacadeFactory.Init().SetarCodigoUfEmitente(codigoIbge).SetarCnpjEmitente(cnpj)
                            .SetarTipoAmbiente(ConfiguracaoServidor.NFe.TipoAmbiente.Valor)
                            .SetarTipoEmissao((int)ConfiguracaoServidor.NFe.ObterTipoEmissaoNFe())
                            .SetarTipoDocumento(TipoDocumento.Nota)
                            .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(ConfiguracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor, ConfiguracaoServidor.EmpresaReferencia.ToString()))
                            .SetarProxy(ConfiguracaoServidor.Geral.ObterProxy())
                            .SetarGerarNovosCodigosPagamentoNt2020006(ConfiguracaoServidor.NFe.GerarNovosCodigosPagamentoNt2020006)
                            .SetarIdentificadoCSC(ConfiguracaoServidor.NFe.IdentificadorCSCNFCe.Valor)
                            .SetarCSC(ConfiguracaoServidor.NFe.CSCCodigoSegurancaContribuinteNFCe.Valor)
                            .SetarGerarQRVersao3Nt2025001(ConfiguracaoServidor.NFe.GerarQRVersao3Nt2025001)
                            .SetarGerarCamposReferenteReformaTributariaConsumo(ConfiguracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo)
                            .Criar();
        }

        /// <summary>
        /// This overload is for callers that hold only the IBGE code and CNPJ. Both overloads go
        /// through the same builder, so they yield the same configuration.
        /// </summary>
        protected override IConfiguracaoFacade ObterConfiguracaoDocumentoEletronico(int codigoIbge, string cnpj)
        {
            return CriarConfiguracaoDocumentoEletronico(codigoIbge, cnpj);
        }

        protected override void PreencherNumeroChaveAcesso(IEnumerable<IDocumentoFiscalEletronico> documentos)
        {
            foreach (var documentoFiscalEletronico in documentos)
            {
                // Only documents whose number is still 0 take the next value from their reference
                // sequence. Documents that are processed again keep their number and do not use up
                // another sequence value.
                if (documentoFiscalEletronico.Numero == 0)
                {
                    documentoFiscalEletronico.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(documentoFiscalEletronico.SequenciaMovimentacaoReferencia).ToInt());
                }
                // The access key is rebuilt on every pass with the current emission type. If that
                // type changes between passes, the same number yields a different key.
                documentoFiscalEletronico.GerarChaveAcesso((int)ConfiguracaoServidor.NFe.ObterTipoEmissaoNFe());
                // Saves the assigned number and the new key through the movement repository.
                _movimentacaoRepositoryWrite.Update(documentoFiscalEletronico as Movimentacao);
            }
        }

        protected override long ObterSequenciaLoteDocumentoEletronico(MongoDB.Bson.ObjectId empresaReferencia)
        {
            // Lot numbers are counted per company under the SequenciaLoteNFe type. This counter is
            // separate from the cancellation and reconciliation counters below, so each advances
            // on its own.
            return _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteNFe>(empresaReferencia);
        }

        protected override void EnviarLote(IList<IDocumentoFiscalEletronico> documentos, IUsuarioIdentity usuarioIdentity)
        {
            // Only the value 1 selects synchronous sending; any other value, including 0, sends
            // the lot asynchronously.
            if (ConfiguracaoServidor.NFe.TipoEnvioLoteNFe.Valor == 1)
            {
                EnviarLoteSincrono(documentos, usuarioIdentity);
            }
            else
            {
                EnviarLoteAssincrono(documentos, usuarioIdentity);
            }
        }

        protected override long ObterSequenciaLoteCancelamentoDocumentoEletronico(MongoDB.Bson.ObjectId empresaReferencia)
        {
            return _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteCancelamentoNFe>(empresaReferencia);
        }

        protected override long ObterSequenciaLoteConciliacaoFinanceira(MongoDB.Bson.ObjectId empresaReferencia)
        {
            return _sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteConciliacaoFinanceira>(empresaReferencia);
        }

        public void RecriarXmlProcessamento(IDocumentoFiscalEletronico documentoFiscalEletronico, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                // Runs the shared initialisation for this one document, with null as the third
                // argument, before any XML work.
                Iniciar(new List<IDocumentoFiscalEletronico>() { documentoFiscalEletronico }, usuarioIdentity, null);
            }
            catch (Exception ex)
            {
                // An initialisation failure is rethrown with a prefixed message and the original
                // exception as the inner one. In that case the strategy call below never runs.
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message, ex);
            }

            // Reached only after initialisation has succeeded; the strategy rebuilds the
            // processing XML for this document.
            DocumentoEletronicoNFeStrategyService.RecriarXmlProcessamento(documentoFiscalEletronico);
        }

        public void CriarXmlMovimentacaoConsultaSituacao(IDocumentoFiscalEletronico documentoFiscalEletronico, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                Iniciar(new List<IDocumentoFiscalEletronico>() { documentoFiscalEletronico }, usuarioIdentity, null);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter configurações do documento eletrônico no servidor: " + ex.Message, ex);
            }

            // Passes Nota as the document type, so the strategy builds the status-query XML for an
            // NF-e.
            DocumentoEletronicoNFeStrategyService.CriarXmlMovimentacaoConsultaSituacao(documentoFiscalEletronico, TipoDocumento.Nota);
        }
    }
}
