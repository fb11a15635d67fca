/*
 * Maps framework address models to domain addresses in two forms. MorfarHistorico builds an
 * EnderecoHistorico snapshot from flat fields, looking up the municipality by IBGE code and the
 * country by BACEN code through the value-object services. Morfar builds a regular Endereco and
 * hands the nested municipality and country to MunicipioProjection and PaisProjection. Both
 * methods return null when the source passes its Is<…Null>() check.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace TalriBex.Framework.Projections.Pessoas
{
    public static class EnderecoProjection
    {
        /// <summary>
        /// PessoaProjection.MorfarHistorico calls this for a person's address snapshot.
        /// </summary>
        public static MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EnderecoHistorico MorfarHistorico(this TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas.EnderecoHistorico enderecoHistorico)
        {
            if (!enderecoHistorico.Is<EnderecoHistoricoNull>())
            {
                // Every text field is passed through unchanged. Municipality and country are
                // resolved from the stored codes at projection time, so the snapshot holds
                // whatever the value-object services return for those codes.
                return FluentFactory<EnderecoHistoricoFactory>.Init()
                    .SetarLogradouro(enderecoHistorico.Logradouro)
                    .SetarBairro(enderecoHistorico.Bairro)
                    .SetarMunicipio(MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(enderecoHistorico.CodigoIbgeMunicipio))
                    .SetarCEP(enderecoHistorico.Cep)
                    .SetarComplemento(enderecoHistorico.Complemento)
                    .SetarNumero(enderecoHistorico.Numero)
                    .SetarCodigoPostal(enderecoHistorico.CodigoPostal)
                    .SetarPais(PaisValueObjectService.ObterPaisPorCodigoBacen(enderecoHistorico.CodigoBacenPais))
                    .Criar();
            }

            return null;
        }

        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.Endereco Morfar(this TalriBex.Framework.Models.Cadastros.Pessoas.Objects.Endereco endereco)
        {
            if (!endereco.Is<EnderecoNull>())
            {
                // Municipality and country come from nested objects through their own Morfar
                // methods. Each of those yields null for its own null case, so an address can be
                // built with a null municipality or country.
                return FluentFactory<EnderecoFactory>.Init()
                    .SetarLogradouro(endereco.Logradouro)
                    .SetarNumero(endereco.Numero)
                    .SetarComplemento(endereco.Complemento)
                    .SetarBairro(endereco.Bairro)
                    .SetarCep(endereco.Cep)
                    .SetarCodigoPostal(endereco.CodigoPostal)
                    .SetarMunicipio(endereco.Municipio.Morfar())
                    .SetarPais(endereco.Pais.Morfar())
                    .Criar();
            }

            return null;
        }
    }
}
