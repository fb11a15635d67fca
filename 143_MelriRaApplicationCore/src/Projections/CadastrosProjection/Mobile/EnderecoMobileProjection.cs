/*
 * Converts between address aggregates and mobile DTOs in both directions. ProjectedAsMobileDto
 * flattens an Endereco into EnderecoMobileDto, adding municipality data for national addresses and
 * a postal code and flag for foreign ones. The two Morfar overloads build an Endereco from client
 * or person DTO fields through the fluent EnderecoFactory. They first resolve a municipality value
 * object, and if no municipality is found they return null instead of an address.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using EnderecoFactoryAlias = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos.EnderecoFactory;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Application.Main.Dto.Mobiles;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class EnderecoMobileProjection
    {
        public static EnderecoMobileDto ProjectedAsMobileDto(this Endereco endereco)
        {
            // A null address gives an empty DTO rather than null.
            if (endereco == null)
            {
                return new EnderecoMobileDto();
            }

            var enderecoDto = new EnderecoMobileDto
            {
                Bairro = endereco.Bairro.ToStringEmptyWhenNull(),
                Numero = endereco.Numero.ToStringEmptyWhenNull(),
                Complemento = endereco.Complemento.ToStringEmptyWhenNull(),
                Logradouro = endereco.Logradouro.ToStringEmptyWhenNull(),
            };

            // For a national address, Estado is copied as it stands, unlike the other strings, so
            // it can be null when the state has no name.
            endereco.ToDo<EnderecoNacional>(x =>
            {
                enderecoDto.Cep = x.Cep.ToStringEmptyWhenNull();
                enderecoDto.Municipio = x.Municipio.Nome.ToStringEmptyWhenNull();
                enderecoDto.CodigoIbgeMunicipio = x.Municipio.CodigoIbge;
                enderecoDto.Uf = x.Municipio.Uf.Sigla.ToStringEmptyWhenNull();
                enderecoDto.Estado = x.Municipio.Uf.Nome;
            });

            // Only foreign addresses set IsExterior to true and fill CodigoPostal. Any other
            // address leaves IsExterior at its default.
            endereco.ToDo<EnderecoExterior>(x =>
            {
                enderecoDto.CodigoPostal = x.CodigoPostal.ToStringEmptyWhenNull();
                enderecoDto.IsExterior = true;
            });

            return enderecoDto;
        }

        public static Endereco Morfar(this ClienteMobileDto clienteMobileDto)
        {
            // The municipality is looked up by the DTO's IBGE code alone. If it is not found, no
            // address is built and the caller receives null.
            var municipio = MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(clienteMobileDto.CodigoIbgeMunicipio);
            if (municipio.IsNull()) return null;

            // Cep passes through ApenasNumeros before reaching the factory. The resolved
            // municipality is attached before Criar builds the address.
            var endereco = FluentFactory<EnderecoFactoryAlias>.Init()
                                                              .SetarLogradouro(clienteMobileDto.Logradouro)
                                                              .SetarCep(clienteMobileDto.Cep.ApenasNumeros())
                                                              .SetarNumero(clienteMobileDto.Numero)
                                                              .SetarComplemento(clienteMobileDto.Complemento)
                                                              .SetarBairro(clienteMobileDto.Bairro)
                                                              .SetarMunicipio(municipio)
                                                              .Criar();
            return endereco;
        }

        public static Endereco Morfar(this PessoaMobileDto2 dto)
        {
            // A positive IBGE code takes priority. A code of 0 or below falls back to a lookup by
            // municipality name and state abbreviation. For example, code 0 with Municipio and Uf
            // filled uses the name lookup.
            var municipio = dto.CodigoIbgeMunicipio > 0 ?
                MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(dto.CodigoIbgeMunicipio) :
                MunicipioValueObjectService.ObterMunicipioPorNomeESiglaUF(dto.Municipio, dto.Uf);

            // Both lookups lead here, so an unresolved municipality gives a null address.
            if (municipio.IsNull()) return null;

            var endereco = FluentFactory<EnderecoFactoryAlias>.Init()
                                                              .SetarLogradouro(dto.Logradouro)
                                                              .SetarCep(dto.Cep.ApenasNumeros())
                                                              .SetarNumero(dto.Numero)
                                                              .SetarComplemento(dto.Complemento)
                                                              .SetarBairro(dto.Bairro)
                                                              .SetarMunicipio(municipio)
                                                              .Criar();
            return endereco;
        }
    }
}
