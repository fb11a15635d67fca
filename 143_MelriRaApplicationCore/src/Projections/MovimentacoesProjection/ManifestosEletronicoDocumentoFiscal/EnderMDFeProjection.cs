/*
 * Builds the EnderBase address block from a Carteira, using its main national address, main phone
 * and main e-mail.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Base;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class EnderMDFeProjection
    {
        public static EnderBase Morfar(this Carteira carteira)
        {
            // EnderecoPrincipalNacional, its Municipio and Uf, TelefonePrincipal and
            // EmailPrincipal must all be non-null, because every chain here dereferences them
            // directly.
            return EnderBase
                    .Criar()
                    .ComLogradouro(carteira.EnderecoPrincipalNacional.Logradouro)
                    .ComNumero(carteira.EnderecoPrincipalNacional.Numero)
                    .ComComplemento(carteira.EnderecoPrincipalNacional.Complemento)
                    .ComBairro(carteira.EnderecoPrincipalNacional.Bairro)
                    .ComCodigoMunicipio((long)carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                    .ComNomeMunicipio(carteira.EnderecoPrincipalNacional.Municipio.Nome)
                    .ComCep(carteira.EnderecoPrincipalNacional.Cep)
                    .ComUf(carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)
                    .ComTelefone(carteira.TelefonePrincipal.Numero.ApenasNumeros())
                    .ComEmail(carteira.EmailPrincipal.Endereco);
        }
    }
}
