/*
 * Builds the issuer (Emit) section of the other-services CT-e XML from the aggregate's Empresa,
 * using the CteOs address type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Emitente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// projecao emit cte
    /// </summary>
    public static class EmitCteOsProjection
    {
        /// <summary>
        /// projecao emit cte
        /// </summary>
        /// <param name="cte"></param>
        /// <returns></returns>
        public static Emit MorfarEmitCteOs(this Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico cte)
        {
            // Empresa, its main address and its phone are read without null guards. NomeFantasia
            // is read from To<JuridicaHistorico>() without ?., so that conversion must give a
            // value. CpfCnpj goes through RemoveCaracteresAlfanumerico and Ie through
            // RemoverPontoBarraHifen. Here the phone is placed inside the address block. CRT comes
            // from the EmpresaHistorico view and falls back to 1 when that conversion yields null.
            return Emit.Criar()
                .ComCnpj(HelperString.RemoveCaracteresAlfanumerico(cte.Empresa.CpfCnpj))
                .ComIe(cte.Empresa.Ie.RemoverPontoBarraHifen())
                .ComNome(cte.Empresa.Nome)
                .ComFantasia(cte.Empresa.To<JuridicaHistorico>().NomeFantasia)
                .ComEndereco(EnderBaseCteOs.Criar()
                    .ComLogradouro(cte.Empresa.EnderecoPrincipal.Logradouro)
                    .ComNumero(cte.Empresa.EnderecoPrincipal.Numero)
                    .ComComplemento(cte.Empresa.EnderecoPrincipal.Complemento)
                    .ComBairro(cte.Empresa.EnderecoPrincipal.Bairro)
                    .ComCep(cte.Empresa.EnderecoPrincipal.Cep)
                    .ComTelefone(cte.Empresa.TelefonePrincipal.ApenasNumeros().IsEmptyUseNull())
                    .ComMunicipio(cte.Empresa.EnderecoPrincipal.Municipio))
                .ComCrt(cte.Empresa.To<EmpresaHistorico>()?.RetornarCrt() ?? 1);
        }
    }
}
