/*
 * Builds the MDFe document model used for XML from a domain manifest: MDFe.Criar starts the
 * document, and ComInfMDFe attaches the info block that MorfarInfMDFe derives from the manifest,
 * the issuing company and the server configuration.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class MDFeXmlProjection
    {
        public static MDFe MorfarXml
            (this ManifestoEletronicoDocumentoFiscal mdfe, Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            return MDFe.Criar()
                .ComInfMDFe(mdfe.MorfarInfMDFe(empresa, configuracaoServidor));
        }
    }
}
