/*
 * Reads stock quantity records from a MongoDB collection and totals them per stock reference.
 * ObterEstoqueInicial sums the plain base records of one reference. The two movement methods load
 * every record for a set of references with a single query, then for each requested date
 * CalcularQuantidadeMovimentada splits those in-memory records by subtype and cutoff, sums each
 * group with SomarPorEstoque, and combines the sums into entry, exit, initial and composition
 * figures per reference.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        /// <summary>
        /// Returns the sum only when every record left after the exclusions is exactly the base
        /// EstoqueQuantidade type. For example, base records of 5 and 3 give 8, but if one of them
        /// is any other subtype the result is 0.
        /// </summary>
        public decimal ObterEstoqueInicial(ObjectId estoqueReferencia)
        {
            // Only the parent filter runs in the database; the subtype exclusions run in memory on
            // the loaded list.
            var quantidades = Collection
                .OfType<EstoqueQuantidade>()
                .AsQueryable()
                .Where(x => x.EstoqueReferenciaParent.Equals(estoqueReferencia))
                .ToListEmptyWhenNull()
                .Where(x =>
                    !(x is EstoqueQuantidadeTipo) &&
                    !(x is EstoqueQuantidadeComposicao) &&
                    !(x is EstoqueQuantidadeAjusteVasilhame) &&
                    !(x is EstoqueQuantidadeCombustivel))
                .OrderBy(x => x.Id)
                .ToListEmptyWhenNull();

            // An empty list passes All, and Sum then yields 0.
            if (!quantidades.All(x => HelperObject.IsExactlyObject<EstoqueQuantidade>(x)))
                return 0M;

            return quantidades.Sum(x => x.Quantidade);
        }

        /// <summary>
        /// Indexing by data cannot miss, because the dictionary built below has a key for every
        /// distinct date passed in.
        /// </summary>
        public IEnumerable<EstoqueQuantidadeMovimentada> ObterQuantidadeMovimentada(IEnumerable<ObjectId> estoquesReferencias, DateTime data)
        {
            var resultado = ObterQuantidadesMovimentadas(estoquesReferencias, new[] { data });

            return resultado[data];
        }

        public IDictionary<DateTime, List<EstoqueQuantidadeMovimentada>> ObterQuantidadesMovimentadas(IEnumerable<ObjectId> estoquesReferencias, IEnumerable<DateTime> datas)
        {
            var estoquesReferenciaLista = estoquesReferencias.ToListEmptyWhenNull();
            // Distinct is required because ToDictionary throws on duplicate keys.
            var datasLista = datas.Distinct().ToList();

            // With no references, each date maps to an empty list and the collection is not
            // queried.
            if (!estoquesReferenciaLista.Any())
            {
                return datasLista.ToDictionary(data => data, data => new List<EstoqueQuantidadeMovimentada>());
            }

            // The set is used for membership tests in the per-date filters, while the list keeps
            // the caller's order and duplicates for the output.
            var referencias = new HashSet<ObjectId>(estoquesReferenciaLista);

            // Records are loaded once here and reused for every date.
            var estoques = Collection
                .AsQueryable()
                .Where(estoque => estoquesReferenciaLista.Contains(estoque.EstoqueReferenciaParent))
                .ToListEmptyWhenNull();

            return datasLista.ToDictionary(
                data => data,
                data => CalcularQuantidadeMovimentada(estoquesReferenciaLista, referencias, estoques, data));
        }

        private static List<EstoqueQuantidadeMovimentada> CalcularQuantidadeMovimentada(IEnumerable<ObjectId> estoquesReferencias, HashSet<ObjectId> referencias, IList<EstoqueQuantidade> estoques, DateTime data)
        {
            var entradas = SomarPorEstoque(estoques
                .OfType<EstoqueQuantidadeMovimentacaoEntrada>()
                .Where(x => x.DataEmissao <= data && !x.Conversao && referencias.Contains(x.EstoqueReferenciaParent)));

            var entradasVasilhame = SomarPorEstoque(estoques
                .OfType<EstoqueQuantidadeAjusteVasilhame>()
                .Where(x => referencias.Contains(x.EstoqueReferenciaParent)));

            var saidas = SomarPorEstoque(estoques
                .OfType<EstoqueQuantidadeMovimentacaoSaida>()
                .Where(x => x.DataEmissao <= data && !x.Conversao && referencias.Contains(x.EstoqueReferenciaParent)));

            // The generated ObjectId carries data as its timestamp, so x.Id <= idData keeps
            // records whose ids sort no later than that moment. Entries and exits use DataEmissao
            // instead.
            var idData = ObjectId.GenerateNewId(data);
            var composicoes = SomarPorEstoque(estoques
                .OfType<EstoqueQuantidadeComposicao>()
                .Where(x => x.Id <= idData && referencias.Contains(x.EstoqueReferenciaParent)));

            var saidasCombustivel = SomarPorEstoque(estoques
                .OfType<EstoqueQuantidadeCombustivelSaida>()
                .Where(x => x.Id <= idData && referencias.Contains(x.EstoqueReferenciaParent)));

            var retornosCombustivel = SomarPorEstoque(estoques
                .OfType<EstoqueQuantidadeCombustivpelriNorno>()
                .Where(x => x.Id <= idData && referencias.Contains(x.EstoqueReferenciaParent)));

            // Production orders are split by subtype and the Desmontado flag. Produced entries and
            // disassembly returns add to entrada, while raw-material exits and disassembled exits
            // add to saida.
            var ordensProducao = estoques
                .OfType<EstoqueQuantidadeOrdemProducao>()
                .Where(x => x.Id <= idData && referencias.Contains(x.EstoqueReferenciaParent))
                .ToList();

            var quantidadesProduzidas = SomarPorEstoque(ordensProducao
                .Where(x => x is EstoqueQuantidadeOrdemProducaoEntrada && !x.Desmontado));

            var quantidadesMateriaPrima = SomarPorEstoque(ordensProducao
                .Where(x => x is EstoqueQuantidadeOrdemProducaoSaida && !x.Desmontado));

            var quantidadesDesmontadas = SomarPorEstoque(ordensProducao
                .Where(x => x is EstoqueQuantidadeOrdemProducaoSaida && x.Desmontado));

            var quantidadesRetornoProducao = SomarPorEstoque(ordensProducao
                .Where(x => x is EstoqueQuantidadeOrdemProducaoEntrada && x.Desmontado));

            // The cutoff here compares the parent reference's id, not the record's own id, against
            // idData.
            var estoquesIniciais = SomarPorEstoque(estoques
                .Where(x =>
                    !(x is EstoqueQuantidadeTipo) &&
                    !(x is EstoqueQuantidadeComposicao) &&
                    !(x is EstoqueQuantidadeCombustivel) &&
                    !(x is EstoqueQuantidadeAjusteVasilhame) &&
                    x.EstoqueReferenciaParent <= idData &&
                    referencias.Contains(x.EstoqueReferenciaParent))
                .OrderBy(x => x.Id));

            return estoquesReferencias
                .Select(estoqueReferencia =>
                {
                    // Vasilhame adjustments count only when the reference has no regular entries.
                    // Entries of 10 with an adjustment of 4 give 10, and no entries with an
                    // adjustment of 4 give 4. If neither exists, entrada stays 0.
                    decimal entrada;
                    if (!entradas.TryGetValue(estoqueReferencia, out entrada))
                        entradasVasilhame.TryGetValue(estoqueReferencia, out entrada);

                    entrada = entrada
                        + ObterQuantidade(retornosCombustivel, estoqueReferencia)
                        + ObterQuantidade(quantidadesProduzidas, estoqueReferencia)
                        + ObterQuantidade(quantidadesRetornoProducao, estoqueReferencia);

                    var saida = ObterQuantidade(saidas, estoqueReferencia)
                        + ObterQuantidade(saidasCombustivel, estoqueReferencia)
                        + ObterQuantidade(quantidadesMateriaPrima, estoqueReferencia)
                        + ObterQuantidade(quantidadesDesmontadas, estoqueReferencia);

                    var inicial = ObterQuantidade(estoquesIniciais, estoqueReferencia);
                    var composicao = ObterQuantidade(composicoes, estoqueReferencia);

                    // One result is produced per element of estoquesReferencias, in that order,
                    // and duplicates are included.
                    return new EstoqueQuantidadeMovimentada(estoqueReferencia, entrada, saida, inicial, composicao);
                })
                .ToList();
        }

        /// <summary>
        /// Groups records by EstoqueReferenciaParent and adds up their Quantidade. For example,
        /// (A,2), (A,3) and (B,1) give A=5 and B=1. References without records get no key.
        /// </summary>
        private static Dictionary<ObjectId, decimal> SomarPorEstoque(IEnumerable<EstoqueQuantidade> estoques)
        {
            var resultado = new Dictionary<ObjectId, decimal>();

            foreach (var quantidade in estoques)
            {
                resultado[quantidade.EstoqueReferenciaParent] = ObterQuantidade(resultado, quantidade.EstoqueReferenciaParent) + quantidade.Quantidade;
            }

            return resultado;
        }
    }
}
