/*
 * Builds the optional shipper (Exped) section of the model-57 CT-e XML from the aggregate's
 * Expedidor.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Base;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Expedidor;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// classe projecao
    /// </summary>
    public static class ExpedCteProjection
    {
        /// <summary>
        /// projecao expedidor
        /// </summary>
        /// <param name="cte"></param>
        /// <param name="ambiente"></param>
        /// <returns></returns>
        public static Exped MorfarExpe(this Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico.ConhecimentoTransporteEletronico cte, int ambiente)
        {
            // A missing Expedidor gives null, so the caller receives null instead of an Exped.
            // When the shipper is present, its main address and phone are read without further
            // guards. The document is passed with the IsCpf and IsCnpj flags for Exped to choose
            // the field, and Ie is passed through RemoverPontoBarraHifen. When ambiente is 2 the
            // name is replaced by the same homologation notice that the recipient projection uses.
            return cte.Expedidor.IsNotNull()
                    ? Exped.Criar()
                    .ComEndereco(EnderBase.Criar()
                        .ComLogradouro(cte.Expedidor.EnderecoPrincipal.Logradouro)
                        .ComNumero(cte.Expedidor.EnderecoPrincipal.Numero)
                        .ComComplemento(cte.Expedidor.EnderecoPrincipal.Complemento)
                        .ComBairro(cte.Expedidor.EnderecoPrincipal.Bairro)
                        .ComMunicipio(cte.Expedidor.EnderecoPrincipal.Municipio)
                        .ComPais(cte.Expedidor.EnderecoPrincipal.ObterPais())
                        .ComCep(cte.Expedidor.EnderecoPrincipal.Cep))
                    .ComDocumento(cte.Expedidor.CpfCnpj, cte.Expedidor.IsCpf, cte.Expedidor.IsCnpj)
                    .ComIe(cte.Expedidor.Ie.ToStringOrEmpty().RemoverPontoBarraHifen())
                    .ComNome(ambiente == 2 ? "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : cte.Expedidor.Nome)
                    .ComTelefone(cte.Expedidor.TelefonePrincipal.ApenasNumeros().IsEmptyUseNull()) : null;
        }
    }
}
