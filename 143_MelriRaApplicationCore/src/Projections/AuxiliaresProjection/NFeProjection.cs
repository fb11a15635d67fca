/*
 * Converts the server NFe configuration group between the domain entity and NFeServidorDto, in
 * both directions. ProjectedAsDto hands each setting to that value's own ProjectedAsDto extension
 * and copies the boolean flags directly. It also flattens the optional ParametrosNfse and
 * ParametrosNfseNacional groups into multi-line text summaries. Morfar goes the other way: it
 * feeds each DTO value through its Morfar extension into a GrupoConfiguracaoServidorFactory chain
 * and asks the chain for an NFe. The text summaries and PadraoNfse have no Setar call in that
 * chain, so Morfar does not carry them back into the entity.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class NFeProjection
    {
        /// <summary>
        /// Builds the DTO one field at a time. The method reads nFe with no null check, so a null
        /// argument throws NullReferenceException on the first assignment.
        /// </summary>
        public static NFeServidorDto ProjectedAsDto(this NFe nFe)
        {
            var nFeServidor = new NFeServidorDto();

            // Each line passes one value to its own ProjectedAsDto extension. A new setting on the
            // entity therefore needs a line here and a matching Setar call in Morfar, or it will
            // not survive a round trip.
            nFeServidor.TipoAmbiente = nFe.TipoAmbiente.ProjectedAsDto();
            nFeServidor.CertificadoDigitalNFeThumbPrint = nFe.CertificadoDigitalNFeThumbPrint.ProjectedAsDto();
            nFeServidor.Pin = nFe.Pin.ProjectedAsDto();
            nFeServidor.CSCCodigoSegurancaContribuinteNFCe = nFe.CSCCodigoSegurancaContribuinteNFCe.ProjectedAsDto();
            nFeServidor.IdentificadorCSCNFCe = nFe.IdentificadorCSCNFCe.ProjectedAsDto();
            nFeServidor.ModalidadeContingenciaPadraoNFCe = nFe.ModalidadeContingenciaPadraoNFCe.ProjectedAsDto();
            nFeServidor.ModalidadeContingenciaPadraoNfe = nFe.ModalidadeContingenciaPadraoNfe.ProjectedAsDto();
            nFeServidor.TipoEmissaoNFCe = nFe.TipoEmissaoNFCe.ProjectedAsDto();
            nFeServidor.TipoEmissaoNFe = nFe.TipoEmissaoNFe.ProjectedAsDto();
            nFeServidor.TipoEmissaoCTe = nFe.TipoEmissaoCTe.ProjectedAsDto();
            nFeServidor.ValidadeCertificado = nFe.ValidadeCertificado.ProjectedAsDto();
            nFeServidor.DiasAvisoVencimentoCertificado = nFe.DiasAvisoVencimentoCertificado.ProjectedAsDto();
            nFeServidor.DiasAvisoCriticoVencimentoCertificado = nFe.DiasAvisoCriticoVencimentoCertificado.ProjectedAsDto();
            nFeServidor.ModalidadeContingenciaPadraoCTe = nFe.ModalidadeContingenciaPadraoCTe.ProjectedAsDto();
            nFeServidor.TipoEmissaoMDFe = nFe.TipoEmissaoMDFe.ProjectedAsDto();

            nFeServidor.LoginNfse = nFe.LoginNfse.ProjectedAsDto();
            nFeServidor.SenhaNfse = nFe.SenhaNfse.ProjectedAsDto();
            nFeServidor.TipoEnvioLoteNFe = nFe.TipoEnvioLoteNFe.ProjectedAsDto();
            nFeServidor.TipoEnvioLoteNFCe = nFe.TipoEnvioLoteNFCe.ProjectedAsDto();
            nFeServidor.TipoEnvioLoteNFSe = nFe.TipoEnvioLoteNFSe.ProjectedAsDto();

            nFeServidor.NumeroAEDFe = nFe.NumeroAEDFe.ProjectedAsDto();
            nFeServidor.CodigoUsuario = nFe.CodigoUsuario.ProjectedAsDto();
            nFeServidor.CodigoContribuinte = nFe.CodigoContribuinte.ProjectedAsDto();

            nFeServidor.ChavePrivadaNfseIssWeb = nFe.ChavePrivadaNfseIssWeb.ProjectedAsDto();
            nFeServidor.UsuarioNfseIssWeb = nFe.UsuarioNfseIssWeb.ProjectedAsDto();
            nFeServidor.SenhaNfseIssWeb = nFe.SenhaNfseIssWeb.ProjectedAsDto();

            // When ParametrosNfse is absent, the summary is string.Empty run through
            // ToStringEmptyWhenNull. Otherwise it is five lines joined by \n: the
            // RetornarDescricao text for PadraoNfse in upper case, then four flags each shown as
            // SIM or NÃO. For example, PermiteMultiplosServicos = true gives "Permite múltiplos
            // serviços: SIM".
            nFeServidor.ParametrosNfseToText = nFe.ParametrosNfse.IsNull() ? string.Empty.ToStringEmptyWhenNull() : $"Padrão: {nFe.ParametrosNfse.PadraoNfse.RetornarDescricao().ToUpper()}\n" +
                           $"Permite múltiplos serviços: {(nFe.ParametrosNfse.PermiteMultiplosServicos ? "SIM" : "NÃO")}\n" +
                           $"Código da tributação do município sem formatação: {(nFe.ParametrosNfse.CodigoItemListaServicoSemFormatacao ? "SIM" : "NÃO")}\n" +
                           $"Enviar observação em outras informações: {(nFe.ParametrosNfse.EnviarObservacaoOutrasInformacoes ? "SIM" : "NÃO")}\n" +
                           $"Enviar observação em informações complementares: {(nFe.ParametrosNfse.EnviarObservacaoInformacoesComplementares ? "SIM" : "NÃO")}";

            // The null-conditional operator means a missing ParametrosNfse falls back to
            // CompugraficaRN instead of throwing. This is a separate null check from the one in
            // the text summary above.
            nFeServidor.PadraoNfse = nFe.ParametrosNfse?.PadraoNfse ?? Infrastructure.Crosscutting.Enum.PadraoNfse.CompugraficaRN;
            // These flags are plain booleans, so they are copied as they are, with no projection
            // call.
            nFeServidor.GerarNovosCodigosPagamentoNt2020006 = nFe.GerarNovosCodigosPagamentoNt2020006;
            nFeServidor.GerarQRVersao3Nt2025001 = nFe.GerarQRVersao3Nt2025001;
            nFeServidor.GerarCamposReferenteReformaTributariaConsumo = nFe.GerarCamposReferenteReformaTributariaConsumo;
            nFeServidor.EnviarEventosConciliacaoFinanceira = nFe.EnviarEventosConciliacaoFinanceira;
            nFeServidor.TransmitirNfceEmContingenciaAutomaticamente = nFe.TransmitirNfceEmContingenciaAutomaticamente;
            nFeServidor.PossuiCnc = nFe.PossuiCnc;

            nFeServidor.TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano = nFe.TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano.ProjectedAsDto();

            nFeServidor.InscricaoSequencialNfseSiappa = nFe.InscricaoSequencialNfseSiappa.ProjectedAsDto();
            nFeServidor.SenhaNfseSiappa = nFe.SenhaNfseSiappa.ProjectedAsDto();

            nFeServidor.ArquivoAutorizacaoRps = nFe.ArquivoAutorizacaoRps.ProjectedAsDto();
            nFeServidor.ChaveAcesso = nFe.ChaveAcesso.ProjectedAsDto();

            // A missing national group does not give empty text here, unlike ParametrosNfse. It
            // gives the same two lines as a group with both flags false, so the DTO cannot tell an
            // absent group from one set to NÃO and NÃO.
            nFeServidor.ParametrosNfseNacionalToText = nFe.ParametrosNfseNacional.IsNull() ? "Homologado: NÃO\nAmbiente nacional: NÃO" :
                $"Homologado: {(nFe.ParametrosNfseNacional.Homologado ? "SIM" : "NÃO")}\n" +
                $"Ambiente nacional: {(nFe.ParametrosNfseNacional.AmbienteNacional ? "SIM" : "NÃO")}";
            nFeServidor.TipoAmbienteNfse = nFe.TipoAmbienteNfse.ProjectedAsDto();

            nFeServidor.RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente = nFe.RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente.ProjectedAsDto();

            nFeServidor.TipoDescontoNfse = nFe.TipoDescontoNfse.ProjectedAsDto();

            return nFeServidor;
        }

        /// <summary>
        /// Rebuilds the entity through the fluent factory. Each value DTO goes through its own
        /// Morfar extension, and booleans are passed directly. nFeDto must be non-null, because its
        /// properties are read without a guard.
        /// </summary>
        public static NFe Morfar(this NFeServidorDto nFeDto)
        {
            // Criar<NFe>() is followed by an as cast. If the factory produces an object that is
            // not an NFe, the method returns null instead of throwing.
            var grupoNfe = FluentFactory<GrupoConfiguracaoServidorFactory>.Init()
                .SetarCSCCodigoSegurancaContribuinteNFCe(nFeDto.CSCCodigoSegurancaContribuinteNFCe.Morfar())
                .SetarCertificadoDigitalNFeThumbPrint(nFeDto.CertificadoDigitalNFeThumbPrint.Morfar())
                .SetarPin(nFeDto.Pin.Morfar())
                .SetarIdentificadorCSCNFCe(nFeDto.IdentificadorCSCNFCe.Morfar())
                .SetarModalidadeContingenciaPadraoNFCe(nFeDto.ModalidadeContingenciaPadraoNFCe.Morfar())
                .SetarModalidadeContingenciaPadraoNfe(nFeDto.ModalidadeContingenciaPadraoNfe.Morfar())
                .SetarTipoAmbiente(nFeDto.TipoAmbiente.Morfar())
                .SetarTipoEmissaoNFCe(nFeDto.TipoEmissaoNFCe.Morfar())
                .SetarTipoEmissaoNFe(nFeDto.TipoEmissaoNFe.Morfar())
                .SetarTipoEmissaoCTe(nFeDto.TipoEmissaoCTe.Morfar())
                .SetarTipoEmissaoMDFe(nFeDto.TipoEmissaoMDFe.Morfar())
                .SetarValidadeCertificado(nFeDto.ValidadeCertificado.Morfar())
                .SetarDiasAvisoVencimentoCertificado(nFeDto.DiasAvisoVencimentoCertificado.Morfar())
                .SetarDiasAvisoCriticoVencimentoCertificado(nFeDto.DiasAvisoCriticoVencimentoCertificado.Morfar())
                .SetarModalidadeContingenciaPadraoCTe(nFeDto.ModalidadeContingenciaPadraoCTe.Morfar())
                .SetarTipoEnvioLoteNFe(nFeDto.TipoEnvioLoteNFe.Morfar())
                .SetarTipoEnvioLoteNFCe(nFeDto.TipoEnvioLoteNFCe.Morfar())
                .SetarTipoEnvioLoteNFSe(nFeDto.TipoEnvioLoteNFSe.Morfar())
                .SetarLoginNfse(nFeDto.LoginNfse.Morfar())
                .SetarSenhaNfse(nFeDto.SenhaNfse.Morfar())
                .SetarNumeroAEDFe(nFeDto.NumeroAEDFe.Morfar())
                .SetarCodigoUsuario(nFeDto.CodigoUsuario.Morfar())
                .SetarCodigoContribuinte(nFeDto.CodigoContribuinte.Morfar())
                .SetarChavePrivadaNfseIssWeb(nFeDto.ChavePrivadaNfseIssWeb.Morfar())
                .SetarUsuarioNfseIssWeb(nFeDto.UsuarioNfseIssWeb.Morfar())
                .SetarSenhaNfseIssWeb(nFeDto.SenhaNfseIssWeb.Morfar())
                .SetarGerarNovosCodigosPagamentoNt2020006(nFeDto.GerarNovosCodigosPagamentoNt2020006)
                .SetarGerarQRVersao3Nt2025001(nFeDto.GerarQRVersao3Nt2025001)
                .SetarGerarCamposReferenteReformaTributariaConsumo(nFeDto.GerarCamposReferenteReformaTributariaConsumo)
                .SetarEnviarEventosConciliacaoFinanceira(nFeDto.EnviarEventosConciliacaoFinanceira)
                .SetarTransmitirNfceEmContingenciaAutomaticamente(nFeDto.TransmitirNfceEmContingenciaAutomaticamente)
                .SetarPossuiCnc(nFeDto.PossuiCnc)

                .SetarTransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano(nFeDto.TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano.Morfar())

                .SetarInscricaoSequencialNfseSiappa(nFeDto.InscricaoSequencialNfseSiappa.Morfar())
                .SetarSenhaNfseSiappa(nFeDto.SenhaNfseSiappa.Morfar())

                .SetarArquivoAutorizacaoRps(nFeDto.ArquivoAutorizacaoRps.Morfar())
                .SetarChaveAcesso(nFeDto.ChaveAcesso.Morfar())

                .SetarTipoAmbienteNfse(nFeDto.TipoAmbienteNfse.Morfar())

                .SetarRejeicoesParaTransmitirNfceEmContingenciaAutomaticamente(nFeDto.RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente.Morfar())
                .SetarTipoDescontoNfse(nFeDto.TipoDescontoNfse.Morfar())
                .Criar<NFe>() as NFe;

            return grupoNfe;
        }
    }
}
