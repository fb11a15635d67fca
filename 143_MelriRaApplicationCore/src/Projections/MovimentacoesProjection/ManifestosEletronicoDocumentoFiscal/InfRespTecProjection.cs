/*
 * Builds the technical responsible block of a manifest for the state of the company's main
 * national address, or returns null when that state does not call for it. When a security code
 * exists for the state, the block also gets its id and a hash of the code joined to the access
 * key.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.InformacaoResponsavelTecnico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfRespTecProjection
    {
        public static InfRespTec MorfarInfRespTec(this ManifestoEletronicoDocumentoFiscal mdfe, Pessoa empresa)
        {
            if (!UFInformacaoResponsavelTecnico.Obter().DeveGerarInformacoesResponsavelTecnicoMDFe(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla))
                return null;

            // The CNPJ, contact, email and phone are fixed values and are the same for every
            // manifest.
            var infoResponsavelTecnico = InfRespTec
                .Criar()
                .ComCnpj("00000000000000")
                .ComContato("Carlos Souza")
                .ComEmail("contato@fornecedor.example")
                .ComFone("0000000000");

            CodigoSeguranca codigoSeguranca = IdentificacaoResponsavelTecnico.ObterCodigoSeguranca(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla);

            // A CodigoSegurancaVazio means there is no code for this state, so the block is
            // returned without a CSRT id or hash.
            if (codigoSeguranca is CodigoSegurancaVazio)
                return infoResponsavelTecnico;

            return infoResponsavelTecnico
                .ComIdCsrt(codigoSeguranca.Id)
                .ComHashCSRT(HashDFe.Encrypt(codigoSeguranca.Codigo + mdfe.ChaveAcesso))
                ;
        }

    }
}
