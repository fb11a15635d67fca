/*
 * Assembles the whole InfMDFe body of a manifest by chaining one builder call per section. Each
 * section is filled by a projection extension on the manifest, on one of its collections or on the
 * issuing company. The company is passed to the identification, issuer, modal and
 * technical-responsible projections. The server configuration reaches only the identification. No
 * section reads another, so the chain's order only fixes the order of the builder calls.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfMDFeProjection
    {
        #region Projections

        public static InfMDFe MorfarInfMDFe(this ManifestoEletronicoDocumentoFiscal mdfe, Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            // mdfe is dereferenced directly (for example mdfe.Seguros), so it must not be null
            // when this is called.
            return InfMDFe.Criar()
                .ComIde(mdfe.MorfarIde(empresa, configuracaoServidor))
                .ComEmit(empresa.MorfarEmit())
                .ComInfModal(mdfe.MorfarInfModal(empresa))
                .ComInfDoc(mdfe.MorfarInfDoc())
                .ComSeg(mdfe.Seguros.MorfarSegCollection())
                .ComTotal(mdfe.MorfarTot())
                .ComLacres(mdfe.LacresMdfe.MorfarLacreCollection())
                .ComAutXML(mdfe.DocumentosAutorizadosObterXml.MorfarAutXmlCollection())
                .ComInfAdic(mdfe.MorfarAdic())
                .ComInfRestTec(mdfe.MorfarInfRespTec(empresa))
                .ComProdPred(mdfe.MorfarProdPred());

        }

        #endregion
    }
}
