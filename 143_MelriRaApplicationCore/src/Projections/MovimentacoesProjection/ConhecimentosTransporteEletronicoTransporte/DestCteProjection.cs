/*
 * Builds the recipient (Dest) section of the model-57 CT-e XML from the aggregate's Destinatario,
 * copying its main address, document, state registration, name and phone.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Destinatario;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// classe projecao de destinatario
    /// </summary>
    public static class DestCteProjection
    {
        /// <summary>
        /// projecao destinatario
        /// </summary>
        /// <param name="cte"></param>
        /// <param name="ambiente"></param>
        /// <returns></returns>
        public static Dest MorfarDest(this Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico cte, int ambiente)
        {
            // Destinatario and its EnderecoPrincipal are read without null guards, so both must be
            // present. The document is passed together with the IsCpf and IsCnpj flags, which
            // leaves Dest to choose the field. Suframa is set only when the To<JuridicaHistorico>
            // conversion is non-null. When ambiente is 2 the real name is replaced by the fixed
            // homologation notice: ambiente 1 sends the registered name, and ambiente 2 sends the
            // notice text. The phone is reduced to digits and passed through IsEmptyUseNull.
            return Dest.Criar()
                .ComEndereco(EnderBase.Criar()
                    .ComLogradouro(cte.Destinatario.EnderecoPrincipal.Logradouro)
                    .ComNumero(cte.Destinatario.EnderecoPrincipal.Numero)
                    .ComComplemento(cte.Destinatario.EnderecoPrincipal.Complemento)
                    .ComBairro(cte.Destinatario.EnderecoPrincipal.Bairro)
                    .ComMunicipio(cte.Destinatario.EnderecoPrincipal.Municipio)
                    .ComPais(cte.Destinatario.EnderecoPrincipal.ObterPais())
                    .ComCep(cte.Destinatario.EnderecoPrincipal.Cep))
                .ComInscricaoSuframa(cte.Destinatario.To<JuridicaHistorico>()?.Suframa)
                .ComDocumento(cte.Destinatario.CpfCnpj, cte.Destinatario.IsCpf, cte.Destinatario.IsCnpj)
                .ComIe(cte.Destinatario.Ie.ToStringOrEmpty().RemoverPontoBarraHifen())
                .ComNome(ambiente == 2 ? "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : cte.Destinatario.Nome)
                .ComTelefone(cte.Destinatario.TelefonePrincipal.ApenasNumeros().IsEmptyUseNull());
        }
    }
}
