/*
 * Builds one configuration facade from the company and emission settings given to the constructor,
 * and keeps it for the object's lifetime. ConsultarSituacaoServico wraps that configuration in a
 * fresh service facade on each call and returns the service-status reply as a string, so the
 * configuration is the only state shared between calls.
 */
namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    using System.Net;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class DocumentoFiscalStrategy : IDocumentoFiscalStrategy
    {
        private readonly IConfiguracaoFacade _configuracaoFacade;

        public DocumentoFiscalStrategy(string cnpjEmpresa,
            int codigoIbgeUfEmpresa,
            int tipoAmbiente,
            TipoDocumento tipoDocumento,
            int tipoEmissao,
            string tumbPrint,
            string empresaReferencia,
            IWebProxy proxy,
            bool gerarNovosCodigosPagamentoNt2020006,
            bool gerarQRVersao3Nt2025001,
            bool gerarCamposReferenteReformaTributariaConsumo)
        {
            // The certificate facade is built from tumbPrint and empresaReferencia before the
            // chain ends in Criar. All parameters are forwarded as received, with no null or zero
            // checks here.
            _configuracaoFacade = ConfiguracaoFacadeFactory.Init()
               .SetarCnpjEmitente(cnpjEmpresa)
               .SetarCodigoUfEmitente(codigoIbgeUfEmpresa)
               .SetarTipoAmbiente(tipoAmbiente)
               .SetarTipoDocumento(tipoDocumento)
               .SetarTipoEmissao(tipoEmissao)
               .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(tumbPrint, empresaReferencia))
               .SetarProxy(proxy)
               .SetarGerarNovosCodigosPagamentoNt2020006(gerarNovosCodigosPagamentoNt2020006)
               .SetarGerarQRVersao3Nt2025001(gerarQRVersao3Nt2025001)
               .SetarGerarCamposReferenteReformaTributariaConsumo(gerarCamposReferenteReformaTributariaConsumo)
               .Criar();
        }

        public virtual string ConsultarSituacaoServico()
        {
            // A new facade is made for every call instead of being kept in a field.
            return new DocumentoFiscalServiceFacade(_configuracaoFacade).ConsultarSituacaoServico();
        }
    }
}
