/*
 * Mirrors the CT-e OS technical-responsible projection but produces the InfRespTec of the
 * ConhecimentoTransporte namespace. It returns null when the company's UF does not call for the
 * block, and otherwise returns the fixed contact data with CSRT fields added only for a UF that
 * has a security code.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InformacaoResponsavelTecnico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InfRespTecProjection
    {
        public static InfRespTec MorfarInfRespTec(
            this ConhecimentoTransporteEletronico cte)
        {
            if (!UFInformacaoResponsavelTecnico.Obter().DeveGerarInformacoesResponsavelTecnicoCTe(cte.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla))
                return null;

            var infRespTec = InfRespTec
                .Criar()
                .ComCnpj("00000000000000")
                .ComContato("Responsavel Tecnico Exemplo")
                .ComEmail("contato@empresa.example")
                .ComFone("0000000000");

            var codigoSeguranca = IdentificacaoResponsavelTecnico.ObterCodigoSeguranca(cte.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla);
            // A CodigoSegurancaVazio result means no code exists for this UF, so the block goes
            // out without the CSRT id or hash.
            var direcionarCsrt = codigoSeguranca is CodigoSegurancaVazio;

            if(direcionarCsrt) return infRespTec;

            // Codigo concatenated with ChaveAcesso is passed to HashDFe.Encrypt, and the code's Id
            // is sent alongside the resulting hash.
            return infRespTec
                .ComIdCsrt(codigoSeguranca.Id)
                .ComHashCSRT(HashDFe.Encrypt(codigoSeguranca.Codigo + cte.ChaveAcesso));
        }
    }
}
