/*
 * Builds the technical-responsible block of the CT-e OS (the InfRespTec type under
 * ConhecimentoTransporteOutrosServicos), or returns null when the rule for the company's UF says
 * the block is not generated. When the block is built, its fixed contact data is set, and the CSRT
 * id and hash are added only when the UF yields a security code that is not CodigoSegurancaVazio.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InformacaoResponsavelTecnico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InfRespTecCteOsProjection
    {
        public static InfRespTec MorfarInfRespTecCteOs(
            this ConhecimentoTransporteEletronico cte)
        {
            // The UF used here is the sigla of the municipality of the company's main address, and
            // the same sigla selects the security code below.
            if (!UFInformacaoResponsavelTecnico.Obter().DeveGerarInformacoesResponsavelTecnicoCTe(cte.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla))
                return null;

            var infRespTec = InfRespTec
                .Criar()
                .ComCnpj("00000000000000")
                .ComContato("Responsavel Tecnico Exemplo")
                .ComEmail("contato@empresa.example")
                .ComFone("0000000000");

            var codigoSeguranca = IdentificacaoResponsavelTecnico.ObterCodigoSeguranca(cte.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla);
            var direcionarCsrt = codigoSeguranca is CodigoSegurancaVazio;

            if(direcionarCsrt) return infRespTec;

            // The hash input is the security code text followed by the access key, so ChaveAcesso
            // must already be set when this runs.
            return infRespTec
                .ComIdCsrt(codigoSeguranca.Id)
                .ComHashCSRT(HashDFe.Encrypt(codigoSeguranca.Codigo + cte.ChaveAcesso));
        }
    }
}
