/*
 * Converts between the ClienteComanda entity and ClienteComandaDto in both directions, as
 * extension methods. ProjectedAsDto copies fields onto a new DTO and passes the nested Genero,
 * Raca, Deficiencia, OpcaoDeficiencia and Nacionalidade values to their own ProjectedAsDto
 * extensions. Morfar rebuilds the entity through ClienteComandaFactory's chained setters and the
 * nested Morfar extensions. The collection methods apply the single-item conversions to each
 * element.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens
{
    public static class ClienteComandaProjection
    {
        public static ClienteComandaDto ProjectedAsDto(this ClienteComanda clienteComanda)
        {
            // A null entity yields a ClienteComandaDtoNull, so callers get a DTO object in place
            // of null; Morfar recognises that type and maps it back to null.
            if (HelperObject.IsNull(clienteComanda))
                return new ClienteComandaDtoNull();

            if (!HelperObject.IsNull(clienteComanda))
                return new ClienteComandaDto
                {
                    PessoaReferencia = clienteComanda.PessoaReferencia,
                    PessoaNome = clienteComanda.PessoaNome,
                    PessoaDocumento = clienteComanda.PessoaDocumento,
                    Adulto = clienteComanda.Adulto,
                    Comanda = clienteComanda.Comanda,
                    Telefone = clienteComanda.Telefone,
                    TipoPessoa = HelperString.ToStringEmptyWhenNull(clienteComanda.TipoPessoa),
                    Genero = clienteComanda.Genero.ProjectedAsDto(),
                    Raca = clienteComanda.Raca.ProjectedAsDto(),
                    Deficiencia = clienteComanda.Deficiencia.ProjectedAsDto(),
                    OpcaoDeficiencia = clienteComanda.OpcaoDeficiencia.ProjectedAsDto(),
                    Nacionalidade = clienteComanda.Nacionalidade.ProjectedAsDto()
                };

            return new ClienteComandaDtoNull();
        }

        public static IEnumerable<ClienteComandaDto> ProjectedAsCollectionDto(this IEnumerable<ClienteComanda> clienteComanda)
        {
            var clientesComandas = clienteComanda.ToListEmptyWhenNull();
            // Select is deferred, so each ProjectedAsDto call runs only when the caller enumerates
            // the result. An empty input returns an empty list of the null-object type, which fits
            // the return type because ClienteComandaDtoNull is a ClienteComandaDto.
            return clientesComandas.Any() ? clientesComandas.Select(ProjectedAsDto) : new List<ClienteComandaDtoNull>();
        }

        public static ClienteComanda Morfar(this ClienteComandaDto clienteComanda)
        {
            // Only a DTO that is not the null-object type reaches the factory; Criar produces the
            // entity after every setter has run.
            if (!clienteComanda.Is<ClienteComandaDtoNull>())
            {
                return ClienteComandaFactory.Init()
                    .SetarId(clienteComanda.Id)
                    .SetarPessoaReferencia(clienteComanda.PessoaReferencia)
                    .SetarPessoaNome(clienteComanda.PessoaNome)
                    .SetarPessoaDocumento(clienteComanda.PessoaDocumento)
                    .SetarIsAdulto(clienteComanda.Adulto)
                    .SetarComanda(clienteComanda.Comanda)
                    .SetarTelefone(clienteComanda.Telefone)
                    .SetarTipoPessoa(clienteComanda.TipoPessoa)
                    .SetarGenero(clienteComanda.Genero.Morfar())
                    .SetarRaca(clienteComanda.Raca.Morfar())
                    .SetarDeficiencia(clienteComanda.Deficiencia.Morfar())
                    .SetarOpcaoDeficiencia(clienteComanda.OpcaoDeficiencia.Morfar())
                    .SetarNacionalidade(clienteComanda.Nacionalidade.Morfar())
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<ClienteComanda> MorfarCollection(this IEnumerable<ClienteComandaDto> clientesComandas)
        {
            if (clientesComandas.ToListEmptyWhenNull().Any())
                return clientesComandas.Select(Morfar);

            return Enumerable.Empty<ClienteComanda>();
        }
    }
}
