/*
 * Builds the issuer (Emit) section of the model-57 CT-e XML from the aggregate's Empresa. It sets
 * the same fields as MorfarEmitCteOs but uses the model-57 Emit and EnderBase types.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Emitente;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// projecao emit cte
    /// </summary>
    public static class EmitCteProjection
    {
        /// <summary>
        /// projecao emit cte
        /// </summary>
        /// <param name="cte"></param>
        /// <returns></returns>
        public static Emit MorfarEmit(this Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico cte)
        {
            // Same preconditions as the other-services issuer: Empresa, its main address, its
            // phone and the JuridicaHistorico conversion must all be non-null. CRT is set before
            // the address here and falls back to 1 when the EmpresaHistorico conversion yields
            // null. The phone, reduced to digits, sits inside the address block.
            return Emit.Criar()
                .ComCnpj(HelperString.RemoveCaracteresAlfanumerico(cte.Empresa.CpfCnpj))
                .ComIe(cte.Empresa.Ie.RemoverPontoBarraHifen())
                .ComNome(cte.Empresa.Nome)
                .ComFantasia(cte.Empresa.To<JuridicaHistorico>().NomeFantasia)
                .ComCrt(cte.Empresa.To<EmpresaHistorico>()?.RetornarCrt() ?? 1)
                .ComEndereco(EnderBase.Criar()
                    .ComLogradouro(cte.Empresa.EnderecoPrincipal.Logradouro)
                    .ComNumero(cte.Empresa.EnderecoPrincipal.Numero)
                    .ComComplemento(cte.Empresa.EnderecoPrincipal.Complemento)
                    .ComBairro(cte.Empresa.EnderecoPrincipal.Bairro)
                    .ComCep(cte.Empresa.EnderecoPrincipal.Cep)
                    .ComTelefone(cte.Empresa.TelefonePrincipal.ApenasNumeros().IsEmptyUseNull())
                    .ComMunicipio(cte.Empresa.EnderecoPrincipal.Municipio));
        }
    }
}
