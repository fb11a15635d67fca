/*
 * Converts batch traceability data both ways: NF-e rastro groups into LoteItemNaoImportadoNFe
 * objects, and those objects into DTOs. Collections that are null or empty become empty sequences.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    public static class LoteItemNaoImportadoNFeProjection
    {
        /// <summary>
        /// A null input yields a LoteItemNaoImportadoNFeDtoNull instance instead of null, so
        /// callers such as the medicine projection get an object either way. A null lot number
        /// becomes an empty string.
        /// </summary>
        public static LoteItemNaoImportadoNFeDto ProjectedAsDto(this LoteItemNaoImportadoNFe obj)
        {
            return obj != null ?
                new LoteItemNaoImportadoNFeDto()
                {
                    DataValidade = obj.DataValidade,
                    DataFabricacao = obj.DataFabricacao,
                    Numero = obj.Numero.ToStringEmptyWhenNull()
                }
                : new LoteItemNaoImportadoNFeDtoNull() as LoteItemNaoImportadoNFeDto;
        }

        /// <summary>
        /// Projection is deferred through Select, so each item is converted only when the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<LoteItemNaoImportadoNFeDto> ProjectedAsCollectionDto(this IEnumerable<LoteItemNaoImportadoNFe> objs)
        {
            var colecao = objs.ToListEmptyWhenNull();
            return !colecao.Any() ? Enumerable.Empty<LoteItemNaoImportadoNFeDto>() :
                colecao.Select(ProjectedAsDto);
        }
        
        public static LoteItemNaoImportadoNFe Morfar(this rastro rastro)
        {
            return rastro != null ? 
                LoteItemNaoImportadoNFe.Criar()
                .ComDataFabricacao(rastro.dFab)
                .ComDataValidade(rastro.dVal)
                .ComNumero(rastro.nLote) : null;
        }
        
        /// <summary>
        /// A null element inside a non-empty sequence maps to a null entry, because Morfar returns
        /// null for it.
        /// </summary>
        public static IEnumerable<LoteItemNaoImportadoNFe> MorfarCollection(this IEnumerable<rastro> rastros)
        {
            var colecao = rastros.ToListEmptyWhenNull();
            return !colecao.Any() ? Enumerable.Empty<LoteItemNaoImportadoNFe>() : 
                colecao.Select(Morfar);
        }

    }
}
