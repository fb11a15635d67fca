/*
 * Maps nozzle entities (Bico) to BicoDto objects and back. Toward the DTO, the nested product and
 * price table go through their own ProjectedAsDto extensions. Coming back, the caller supplies the
 * company reference and the ProdutoServicoEmpresa entity, because the DTO carries only the
 * product's Id. MorfarCollection finds that entity for each item by matching ObjectId values.
 * BombaProjection uses it when it rebuilds a pump's nozzles. A null entity and a BicoDtoNull
 * correspond to each other.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis
{
    public static class BicoProjection
    {
        public static BicoDto ProjectedAsDto(this Bico bico)
        {
            // The DTO takes Numero, PosicaoRetorno and the nested DTOs, and BicoConcentrador
            // becomes an empty string when it is null. EntityProjection.ProjectedAsDto receives
            // the DTO with the entity, and its result is cast to BicoDto.
            return HelperObject.IsNull(bico) ?
                new BicoDtoNull() as BicoDto :
                EntityProjection.ProjectedAsDto(
                    new BicoDto()
                    {
                        Numero = bico.Numero,
                        BicoConcentrador = bico.BicoConcentrador.ToStringEmptyWhenNull(),
                        PosicaoRetorno = bico.PosicaoRetorno,
                        ProdutoServicoEmpresa = bico.ProdutoEmpresa.ProjectedAsDto(),
                        TabelaPreco = bico.TabelaPreco.ProjectedAsDto()
                    }, bico) as BicoDto;
        }

        public static IEnumerable<BicoDto> ProjectedAsCollectionDto(this IEnumerable<Bico> bicos)
        {
            var bicosList = bicos.ToListEmptyWhenNull();
            // The query is deferred, so every enumeration projects the entities again. A
            // BicoDtoNull sequence is accepted as IEnumerable<BicoDto> through covariance.
            return bicosList.Any() ?
                from bico in bicosList
                select
                    bico.ProjectedAsDto() :
                Enumerable.Empty<BicoDtoNull>();
        }

        public static Bico Morfar(this BicoDto bico, string empresaReferencia, ProdutoServicoEmpresa produtoEmpresa)
        {
            // The product comes from the produtoEmpresa argument, not from the DTO. The price
            // table is rebuilt from its DTO, with null passed to its Morfar.
            return bico.Is<BicoDtoNull>() ?
                   null as Bico :
                   FluentFactory<BicoBuilder>.Init()
                         .SetarBicoConcentrador(bico.BicoConcentrador)
                         .SetarEmpresaReferencia(empresaReferencia)
                         .SetarNumero(bico.Numero)
                         .SetarPosicaoRetorno(bico.PosicaoRetorno)
                         .SetarProdutoEmpresa(produtoEmpresa)
                         .SetarTabelaPreco(bico.TabelaPreco.Morfar(null))
                         .SetarAtivo(bico.Ativo)
                         .SetarId(bico.Id)
                         .SetarVersao(bico.Versao)
                         .Criar();
        }

        public static IEnumerable<Bico> MorfarCollection(this IEnumerable<BicoDto> bicos, string empresaReferencia, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var bicosList = bicos.ToListEmptyWhenNull();
            // For each DTO, the ProdutoServicoEmpresa.Id string is parsed into an ObjectId and
            // compared with each supplied product's Id. When nothing matches, Morfar receives null
            // as the product. ObjectId.Parse throws on a string that is not a valid ObjectId. The
            // lookup runs only when the result is enumerated.
            return bicosList.Any() ?
                  from bico in bicosList
                  select
                     bico.Morfar(empresaReferencia, produtosServicosEmpresa.FirstOrDefault(x => x.Id.Equals(ObjectId.Parse(bico.ProdutoServicoEmpresa.Id)))) :
                  Enumerable.Empty<Bico>();
        }
    }
}
