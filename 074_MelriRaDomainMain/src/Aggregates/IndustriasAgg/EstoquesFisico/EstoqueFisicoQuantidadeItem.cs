/*
 * Wraps a physical stock record's reference together with an EstoqueQuantidade whose runtime
 * subtype says which kind of movement produced it. The Obter methods build a copy with the same
 * reference and Id, with the quantity wrapped as an internal entry, an internal exit or an initial
 * quantity. The reference properties check the quantity's subtype and return the matching source
 * id, or ObjectId.Empty when it does not match.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico {
    [CollectionName("EstoquesFisicosQuantidadeItem")]
    public class EstoqueFisicoQuantidadeItem : EntityBase {
        /// <summary>
        /// The id is optional, so new items can be built without one, while the Obter methods pass
        /// the current Id through so the derived item stays tied to the same record.
        /// </summary>
        public EstoqueFisicoQuantidadeItem(ObjectId estoqueFisicoQuantidadeReferencia, EstoqueQuantidade estoqueQuantidade, ObjectId id = new ObjectId()) {
            Id = id;
            EstoqueFisicoQuantidadeReferencia = estoqueFisicoQuantidadeReferencia;
            EstoqueQuantidade = estoqueQuantidade;
        }

        public virtual ObjectId EstoqueFisicoQuantidadeReferencia { get; protected set; }

        public virtual EstoqueQuantidade EstoqueQuantidade { get; protected set; }

        /// <summary>
        /// Leaves this instance unchanged: the current quantity is wrapped rather than replaced,
        /// together with the internal movement id.
        /// </summary>
        public virtual EstoqueFisicoQuantidadeItem ObterItemMovimentacaoInternaEntrada(ObjectId idMovimentacaoInterna) {
            return new EstoqueFisicoQuantidadeItem(EstoqueFisicoQuantidadeReferencia,
                new EstoqueQuantidadeMovimentacaoInternaEntrada(EstoqueQuantidade, idMovimentacaoInterna), Id);
        }

        public virtual EstoqueFisicoQuantidadeItem ObterItemMovimentacaoInternaSaida(ObjectId idMovimentacaoInterna) {
            return new EstoqueFisicoQuantidadeItem(EstoqueFisicoQuantidadeReferencia,
                new EstoqueQuantidadeMovimentacaoInternaSaida(EstoqueQuantidade, idMovimentacaoInterna), Id);
        }

        public virtual EstoqueFisicoQuantidadeItem ObterItemEstoqueFisicoQuantidadeInicial() {
            return new EstoqueFisicoQuantidadeItem(EstoqueFisicoQuantidadeReferencia,
                new EstoqueQuantidadeMovimentacaoInicial(EstoqueQuantidade), Id);
        }

        public virtual ObjectId MovimentacaoReferencia {
            get {
                var valor = EstoqueQuantidade as EstoqueQuantidadeMovimentacao;
                return valor == null ? ObjectId.Empty : valor.MovimentacaoReferencia;
            }
        }

        public virtual ObjectId OrdemProducaoReferencia {
            get {
                var valor = EstoqueQuantidade as EstoqueQuantidadeOrdemProducao;
                return valor == null ? ObjectId.Empty : valor.MovimentacaoReferencia;
            }
        }

        public virtual ObjectId MovimentacaoInternaReferencia {
            get {
                // The exit subtype is tested first, then the entry subtype; either one yields its
                // internal-movement reference, and any other quantity yields ObjectId.Empty.
                var entrada = EstoqueQuantidade as EstoqueQuantidadeMovimentacaoInternaSaida;
                if (entrada == null) {
                    var saida = EstoqueQuantidade as EstoqueQuantidadeMovimentacaoInternaEntrada;
                    return saida == null ? ObjectId.Empty : saida.EstoqueFisicoMovimentacaoInternaReferencia;
                }
                return entrada.EstoqueFisicoMovimentacaoInternaReferencia;
            }
        }

        public EstoqueFisicoQuantidadeItem() {
        }
    }
}
