/*
 * Converts between the Endereco domain address and EnderecoDto in both directions. ProjectedAsDto
 * copies the shared fields first, then adds fields for the address's specific kind: national,
 * national delivery or exterior. Morfar rebuilds a domain address through a fluent factory, and
 * the collection methods apply these conversions to each item.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class EnderecoProjection
    {
        public static EnderecoDto ProjectedAsDto(this Endereco endereco)
        {
            // A null address maps to the EnderecoDtoNull placeholder rather than null; Morfar
            // later recognises that placeholder and returns null for it.
            if (HelperObject.IsNull(endereco))
                return new EnderecoDtoNull();

            // The type-specific blocks below only add to this object or overwrite its fields.
            EnderecoDto enderecoDto = new EnderecoDto
            {
                Bairro = endereco.Bairro.ToStringEmptyWhenNull(),
                Numero = endereco.Numero.ToStringEmptyWhenNull(),
                Complemento = endereco.Complemento.ToStringEmptyWhenNull(),
                Logradouro = endereco.Logradouro.ToStringEmptyWhenNull(),
                Descricao = endereco.Descricao.ToStringEmptyWhenNull()
            };

            HelperObject.ToDo<EnderecoNacional>(endereco, x =>
            {
                enderecoDto.Cep = x.Cep.ToStringEmptyWhenNull();
                enderecoDto.Municipio = x.Municipio.ProjectedAsDto();
                // For national addresses the country comes from the municipality's Uf, not from a
                // field of its own.
                enderecoDto.Pais = x.Municipio.Uf.Pais.ProjectedAsDto();
            });

            HelperObject.ToDo<EnderecoNacionalEntrega>(endereco, x =>
            {
                enderecoDto.CnpjRecebedor = x.CnpjRecebedor.ToStringEmptyWhenNull();
                enderecoDto.IeRecebedor = x.IeRecebedor.ToStringEmptyWhenNull();
            });

            HelperObject.ToDo<EnderecoExterior>(endereco, x =>
            {
                enderecoDto.CodigoPostal = x.CodigoPostal.ToStringEmptyWhenNull();
                enderecoDto.Pais = x.Pais.ProjectedAsDto();
                // IsExterior is set only here, so it keeps its default value for the other kinds.
                enderecoDto.IsExterior = true;
            });

            return enderecoDto;
        }

        /// <summary>
        /// The delivery flag comes from the entrega parameter, because the DTO carries no such
        /// field.
        /// </summary>
        public static Endereco Morfar(this EnderecoDto enderecoDto, bool entrega = false)
        {
            if (!enderecoDto.Is<EnderecoDtoNull>())
            {
                return FluentFactory<EnderecoFactory>.Init()
                    .SetarLogradouro(enderecoDto.Logradouro)
                    .SetarNumero(enderecoDto.Numero)
                    .SetarComplemento(enderecoDto.Complemento)
                    .SetarBairro(enderecoDto.Bairro)
                    .SetarCep(enderecoDto.Cep)
                    .SetarCodigoPostal(enderecoDto.CodigoPostal)
                    .SetarMunicipio(enderecoDto.Municipio.Morfar())
                    .SetarPais(enderecoDto.Pais.Morfar())
                    .SetarIsEntrega(entrega)
                    .SetarCnpjRecebedor(enderecoDto.CnpjRecebedor)
                    .SetarIeRecebedor(enderecoDto.IeRecebedor)
                    .SetarDescricao(enderecoDto.Descricao)
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<EnderecoDto> ProjectedAsCollectionDto(this IEnumerable<Endereco> enderecos)
        {
            return enderecos.ToListEmptyWhenNull().Select(x => x.ProjectedAsDto()).ToList();
        }

        public static IEnumerable<Endereco> MorfarCollection(this IEnumerable<EnderecoDto> enderecosDto, bool entrega = false)
        {
            // Placeholder entries become null in Morfar and are dropped here, so the result can be
            // shorter than the input.
            return enderecosDto.ToListEmptyWhenNull().Select(x => x.Morfar(entrega)).Where(x => x.IsNotNull()).ToList();
        }
    }
}
