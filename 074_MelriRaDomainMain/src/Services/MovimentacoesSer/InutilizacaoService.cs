/*
 * Carries out the voiding (inutilização) of fiscal document numbers. Each public operation builds
 * a fresh strategy from the Inutilizacao record and the server configuration, so no state is kept
 * between calls. Inutilizar and ProcessarRetornoInutilizacao both finish by writing the facade's
 * reply onto the passed instance through Efetivar and returning that same object.
 * GerarXmlInutilizacaoAssinado stops earlier and returns only the signed XML.
 * ObterObjetoInutilizacao builds a record that voids exactly one number taken from an existing
 * DocumentoFiscal.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Sat.Config;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes.Grupos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Classes.ArquivosUtil;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public class InutilizacaoService : IInutilizacaoService
    {
        #region Methods

        /// <summary>
        /// Asks the strategy to void the range directly. The caller gets back the same Inutilizacao
        /// it passed in, now updated.
        /// </summary>
        public virtual Inutilizacao Inutilizar(Inutilizacao inutilizacao, ConfiguracaoServidor configuracaoServidor, IUsuarioIdentity usuarioIdentity)
        {
            var documentoEletronicoStrategy = CriarDocumentoEletronicoStrategy(inutilizacao, configuracaoServidor);

            var retornoFacade = documentoEletronicoStrategy.InutilizarNumeracao();

            return MapearRetornoInutilizacao(retornoFacade, inutilizacao, usuarioIdentity);
        }

        /// <summary>
        /// Records the returned status code, reason, protocol and receipt time on the passed
        /// instance, along with the user name. It mutates the argument rather than creating a new
        /// object, and usuarioIdentity must not be null.
        /// </summary>
        private Inutilizacao MapearRetornoInutilizacao(IInutilizacaoRetornoFacade retornoFacade, Inutilizacao inutilizacao, IUsuarioIdentity usuarioIdentity)
        {
            inutilizacao.Efetivar(usuarioIdentity.NomeUsuario,
                                   retornoFacade.CodigoStatus,
                                   retornoFacade.Motivo,
                                   retornoFacade.Protocolo,
                                   retornoFacade.DataHoraRecibo);

            return inutilizacao;
        }

        private DocumentoEletronicoInutilizacaoStrategyService CriarDocumentoEletronicoStrategy(Inutilizacao inutilizacao, ConfiguracaoServidor configuracoes)
        {
            // Proxy, environment and emission type come from the server configuration. UF code and
            // CNPJ come from the record itself. The certificate is looked up by thumbprint
            // together with the company reference. Model 55 selects Nfe, and every other model
            // value selects Nfce.
            var documentoFiscalService = new DocumentoFiscalServiceFacade(ConfiguracaoFacadeFactory.Init()
                                                                                                    .SetarProxy(configuracoes.Geral.ObterProxy())
                                                                                                    .SetarTipoAmbiente(configuracoes.NFe.TipoAmbiente.Valor)
                                                                                                    .SetarTipoEmissao(configuracoes.NFe.TipoEmissaoNFe.Valor)
                                                                                                    .SetarCodigoUfEmitente(inutilizacao.CodigoIbgeUf)
                                                                                                    .SetarCnpjEmitente(inutilizacao.Cnpj)
                                                                                                    .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(configuracoes.NFe.CertificadoDigitalNFeThumbPrint.Valor, configuracoes.EmpresaReferencia.ToString()))
                                                                                                    .SetarTipoDocumento(inutilizacao.Modelo == 55 ? Infrastructure.Crosscutting.Enum.TipoDocumento.Nfe : Infrastructure.Crosscutting.Enum.TipoDocumento.Nfce)
                                                                                                    .SetarGerarNovosCodigosPagamentoNt2020006(configuracoes.NFe.GerarNovosCodigosPagamentoNt2020006)
                                                                                                    .Criar());


            // int.Parse throws if Serie is null or not numeric; for example, "1" becomes 1, but
            // "A1" fails before any facade call is made.
            var inutilizacaoFacade = new InutilizacaoFacade(inutilizacao.Ano, inutilizacao.Cnpj, inutilizacao.Modelo, int.Parse(inutilizacao.Serie), inutilizacao.NumeroInicial, inutilizacao.NumeroFinal, inutilizacao.Justificativa);
            return new DocumentoEletronicoInutilizacaoStrategyService(inutilizacaoFacade, documentoFiscalService);
        }

        /// <summary>
        /// The record's Id, rendered as a string, is passed to the strategy as the identifier for
        /// the signed XML.
        /// </summary>
        public virtual string GerarXmlInutilizacaoAssinado(Inutilizacao inutilizacao, ConfiguracaoServidor configuracoes, IUsuarioIdentity usuarioIdentity)
        {
            var documentoEletronicoStrategy = CriarDocumentoEletronicoStrategy(inutilizacao, configuracoes);

            return documentoEletronicoStrategy.GerarXmlInutilizacaoAssinado(inutilizacao.Id.ToString());
        }

        /// <summary>
        /// Instead of calling InutilizarNumeracao, this hands an XML the caller already holds, plus
        /// the record's Id, to the strategy. The result is then mapped exactly as in Inutilizar.
        /// </summary>
        public virtual Inutilizacao ProcessarRetornoInutilizacao(Inutilizacao inutilizacao, ConfiguracaoServidor configuracoes, string xmlInutilizacao, IUsuarioIdentity usuarioIdentity)
        {
            var documentoEletronicoStrategy = CriarDocumentoEletronicoStrategy(inutilizacao, configuracoes);

            var retornoFacade = documentoEletronicoStrategy.ProcessarRetornoInutilizacao(xmlInutilizacao, inutilizacao.Id.ToString());

            return MapearRetornoInutilizacao(retornoFacade, inutilizacao, usuarioIdentity);
        }

        /// <summary>
        /// NumeroInicial and NumeroFinal are both set to movimentacao.Numero, so a document
        /// numbered 120 yields the range 120–120. Ano comes from the local clock, not from the
        /// document. Empresa, EnderecoPrincipal, Municipio and Uf must all be non-null, and
        /// Modelo.Modelo must convert to an int.
        /// </summary>
        public virtual Inutilizacao ObterObjetoInutilizacao(string justificativa, DocumentoFiscal movimentacao, string nomeusuario)
        {
            return InutilizacaoFactory.Init()
                                      .SetarMovimentacaoReferencia(movimentacao.Id)
                                      .SetarEmpresaReferencia(movimentacao.Empresa.PessoaReferencia)
                                      .SetarAno(DateTime.Now.Year)
                                      .SetarModelo(Convert.ToInt32(movimentacao.Modelo.Modelo))
                                      .SetarSerie(movimentacao.Serie)
                                      .SetarNumeroInicial(movimentacao.Numero)
                                      .SetarNumeroFinal(movimentacao.Numero)
                                      .SetarJustificativa(justificativa)
                                      .SetarCnpj(movimentacao.Empresa.CpfCnpj)
                                      .SetarCodigoIbgeUf(movimentacao.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge)
                                      .SetarNomeUsuario(nomeusuario)
                                      .Criar();
        }

        #endregion Methods
    }
}
