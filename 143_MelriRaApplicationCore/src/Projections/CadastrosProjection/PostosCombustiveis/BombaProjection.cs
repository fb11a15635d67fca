/*
 * Maps pump entities (Bomba) to BombaDto objects and back, together with their seals,
 * manufacturer, nozzles and printer, each handled by its own projection class. ProjectedAsDto
 * fills the DTO directly instead of going through EntityProjection. Morfar needs the company
 * reference and the list of ProdutoServicoEmpresa entities because it passes both to
 * BicoProjection.MorfarCollection, which picks each nozzle's product from that list. A null entity
 * and a BombaDtoNull correspond to each other.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis
{
    public static class BombaProjection
    {
        public static BombaDto ProjectedAsDto(this Bomba bomba)
        {
            // Id goes through ToStringOrEmpty, and Modelo and NumeroSerie through
            // ToStringEmptyWhenNull. Tipo takes the entity's TipoMedicao. Lacres and Bicos use the
            // collection projections, so an empty list of either becomes an empty sequence.
            return HelperObject.IsNull(bomba) ?
                new BombaDtoNull() as BombaDto :
                new BombaDto()
                {
                    Id = bomba.Id.ToStringOrEmpty(),
                    Ativo = bomba.Ativo,
                    Numero = bomba.Numero,
                    Modelo = bomba.Modelo.ToStringEmptyWhenNull(),
                    Tipo = bomba.TipoMedicao,
                    NumeroSerie = bomba.NumeroSerie.ToStringEmptyWhenNull(),
                    Lacres = bomba.Lacres.ProjectedAsCollectionDto(),
                    Fabricante = bomba.Fabricante.ProjectedAsDto(),
                    Bicos = bomba.Bicos.ProjectedAsCollectionDto(),
                    Impressora = bomba.Impressora.ProjectedAsDto()
                };
        }

        public static IEnumerable<BombaDto> ProjectedAsCollection(this IEnumerable<Bomba> bombas)
        {
            var bombasList = bombas.ToListEmptyWhenNull();
            // The query is deferred, so every enumeration projects again. A BombaDtoNull sequence
            // is accepted as IEnumerable<BombaDto> through covariance.
            return bombasList.Any() ?
                  from bomba in bombasList
                  select
                     bomba.ProjectedAsDto() :
                  Enumerable.Empty<BombaDtoNull>();
        }

        public static Bomba Morfar(this BombaDto bomba, string empresaReferencia, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Fabricante is rebuilt with Morfar(false) and set as the pump's PessoaReferencia, and
            // Tipo goes back as TipoMedicao. Seals and nozzles are passed on as the deferred
            // sequences that their collection methods return.
            return bomba.Is<BombaDtoNull>() ?
                   null as Bomba :
                   FluentFactory<BombaBuilder>.Init()
                       .SetarId(bomba.Id)
                       .SetarAtivo(bomba.Ativo)
                       .SetarLacres(bomba.Lacres.MorfarCollection())
                       .SetarNumero(bomba.Numero)
                       .SetarModelo(bomba.Modelo)
                       .SetarNumeroSerie(bomba.NumeroSerie)
                       .SetarPessoaReferencia(bomba.Fabricante.Morfar(false))
                       .SetarTipoMedicao(bomba.Tipo)
                       .SetarBicos(bomba.Bicos.MorfarCollection(empresaReferencia, produtosServicosEmpresa))
                       .SetarImpressora(bomba.Impressora.Morfar())
                       .Criar();
        }

        public static IEnumerable<Bomba> MorfarCollection(this IEnumerable<BombaDto> bombas, string empresaReferencia, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            var bombasList = bombas.ToListEmptyWhenNull();
            // Every pump receives the same empresaReferencia and product list, and each pump is
            // rebuilt when the result is enumerated.
            return bombasList.Any() ?
                   from bomba in bombasList
                   select
                      bomba.Morfar(empresaReferencia, produtosServicosEmpresa) :
                   Enumerable.Empty<Bomba>();
        }
    }
}
