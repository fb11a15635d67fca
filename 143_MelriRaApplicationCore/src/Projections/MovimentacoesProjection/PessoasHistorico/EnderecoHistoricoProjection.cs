/*
 * Converts stored address history records to address DTOs and back. A missing record becomes an
 * EnderecoDtoNull, which the reverse method turns back into null. Text fields are written through
 * ToStringEmptyWhenNull, and municipality and country go through their own projections. The two
 * collection methods apply the single-item methods to each element, drop null entries and return
 * materialized lists.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico
{
    public static class EnderecoHistoricoProjection
    {
        public static EnderecoDto ProjectedEnderecoHistoricoAsDto(this EnderecoHistorico enderecoHistorico)
        {
            // A missing record becomes the EnderecoDtoNull marker rather than null;
            // MorfarEnderecoHistorico checks for that type to send it back as null.
            if (enderecoHistorico.IsNull()) return new EnderecoDtoNull();

            return new EnderecoDto
            {
                Numero = enderecoHistorico.Numero.ToStringEmptyWhenNull(),
                Logradouro = enderecoHistorico.Logradouro.ToStringEmptyWhenNull(),
                Complemento = enderecoHistorico.Complemento.ToStringEmptyWhenNull(),
                Bairro = enderecoHistorico.Bairro.ToStringEmptyWhenNull(),
                Cep = enderecoHistorico.Cep.ToStringEmptyWhenNull(),
                Municipio = MunicipioProjection.ProjectedAsDto(enderecoHistorico.Municipio),
                Pais = PaisProjection.ProjectedAsDto(enderecoHistorico.Pais),
                CodigoPostal = enderecoHistorico.CodigoPostal.ToStringEmptyWhenNull(),
                IsExterior = !string.IsNullOrEmpty(enderecoHistorico.CodigoPostal),
                CnpjRecebedor = enderecoHistorico.CnpjRecebedor.ToStringEmptyWhenNull(),
                IeRecebedor = enderecoHistorico.IeRecebedor.ToStringEmptyWhenNull()
            };
        }

        public static EnderecoHistorico MorfarEnderecoHistorico(this EnderecoDto enderecoDto)
        {
            // The EnderecoDtoNull produced by the projection above comes back as null. The builder
            // below reads Municipio and Pais.CodigoBacen directly, so both must be set on any
            // other DTO.
            if (enderecoDto.Is<EnderecoDtoNull>()) return null;

            return FluentFactory<EnderecoHistoricoFactory>.Init()
                .SetarLogradouro(enderecoDto.Logradouro)
                .SetarNumero(enderecoDto.Numero)
                .SetarComplemento(enderecoDto.Complemento)
                .SetarBairro(enderecoDto.Bairro)
                .SetarMunicipio(enderecoDto.Municipio.Morfar())
                .SetarCEP(enderecoDto.Cep)
                .SetarCodigoPostal(enderecoDto.CodigoPostal)
                .SetarPais(PaisValueObjectService.ObterPaisPorCodigoBacen(enderecoDto.Pais.CodigoBacen))
                .SetarCnpjRecebedor(enderecoDto.CnpjRecebedor)
                .SetarIeRecebedor(enderecoDto.IeRecebedor)
                .Criar();
        }

        public static IEnumerable<EnderecoDto> ProjectedEnderecoHistoricoAsCollectionDto(this IEnumerable<EnderecoHistorico> enderecosHistorico)
        {
            // Null records are removed before projecting, so the result never contains
            // EnderecoDtoNull placeholders for them.
            return enderecosHistorico.ToListEmptyWhenNull().Where(x => x.IsNotNull()).Select(x => x.ProjectedEnderecoHistoricoAsDto()).ToList();
        }

        public static IEnumerable<EnderecoHistorico> MorfarCollectionEnderecoHistorico(this IEnumerable<EnderecoDto> enderecosDto)
        {
            // Null is removed after converting, so EnderecoDtoNull items, which convert to null,
            // are dropped from the result.
            return enderecosDto.ToListEmptyWhenNull().Select(x => x.MorfarEnderecoHistorico()).Where(x => x.IsNotNull()).ToList();
        }
    }
}
