/*
 * Represents one internal transfer of goods from an origin physical stock to a destination
 * physical stock within a company, stored in the "EstoquesFisicosMovimentacaoInterna" collection.
 * An instance comes either from the full constructor or from the fluent path: Criar makes an empty
 * object, the Com* methods fill its properties and Build copies them into a new instance.
 * ObterEstoqueFisicoItens turns the transfer's items into stock quantity entries for both sides of
 * the move.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    [CollectionName("EstoquesFisicosMovimentacaoInterna")]
    public class EstoqueFisicoMovimentacaoInterna : EntityBase, IEntityEmpresa
    {
        #region Constructors
        private EstoqueFisicoMovimentacaoInterna()
        {

        }
        
        /// <summary>
        /// Leaves the EstoqueFisicoOrigem, EstoqueFisicoDestino and Colaborador objects unset; only
        /// their ObjectId references are filled.
        /// </summary>
        public EstoqueFisicoMovimentacaoInterna(string nomeUsuario, IEnumerable<EstoqueFisicoMovimentacaoInternaItem> itens, ObjectId estoqueFisicoOrigemReferencia, ObjectId estoqueFisicoDestinoReferencia, ObjectId empresaReferencia, ObjectId colaboradorReferencia, string observacao, ObjectId id = default(ObjectId)) : base(id)
        {
            this.NomeUsuario = nomeUsuario;
            this.Itens = itens;
            this.EstoqueFisicoOrigemReferencia = estoqueFisicoOrigemReferencia;
            this.EstoqueFisicoDestinoReferencia = estoqueFisicoDestinoReferencia;
            this.EmpresaReferencia = empresaReferencia;
            this.ColaboradorReferencia = colaboradorReferencia;
            this.Observacao = observacao;
        }
        #endregion

        #region Propriedades
        public virtual string NomeUsuario { get; protected set; }
        public virtual IEnumerable<EstoqueFisicoMovimentacaoInternaItem> Itens { get; protected set; }
        public virtual ObjectId EstoqueFisicoOrigemReferencia { get; protected set; }
        public virtual ObjectId EstoqueFisicoDestinoReferencia { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual ObjectId ColaboradorReferencia { get; protected set; }
        public virtual string Observacao { get; protected set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Itens must be non-null here, or SelectMany throws. Each item receives this movement's
        /// Id. All origin entries come before all destination entries: with two items that each
        /// yield one of each, the result is origin1, origin2, destino1, destino2.
        /// </summary>
        public virtual IEnumerable<EstoqueFisicoQuantidadeItem> ObterEstoqueFisicoItens()
        {
            var itensOrigem = Itens.SelectMany(a => a.ObterItensOrigem(Id));
            var itensDestino = Itens.SelectMany(a => a.ObterItensDestino(Id));

            return itensOrigem.Concat(itensDestino).ToListEmptyWhenNull();
        }
        #endregion

        public virtual EstoqueFisico EstoqueFisicoOrigem { get; protected set; }

        public virtual EstoqueFisico EstoqueFisicoDestino { get; protected set; }

        public virtual Pessoa Colaborador { get; protected set; }

        #region Builder

        /// <summary>
        /// Builder entry point; all properties stay at their defaults until the Com* calls set
        /// them.
        /// </summary>
        public static EstoqueFisicoMovimentacaoInterna Criar()
        {
            return new EstoqueFisicoMovimentacaoInterna();
        }

        public virtual EstoqueFisicoMovimentacaoInterna ComNomeUsuario(string nomeUsuario)
        {
            NomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// Unlike the other Com* methods, this takes a string and turns it into an ObjectId through
        /// HelperObjectId.TryParseReferencia.
        /// </summary>
        public virtual EstoqueFisicoMovimentacaoInterna ComEmpresaReferencia(string idEmpresa)
        {
            EmpresaReferencia = HelperObjectId.TryParseReferencia(idEmpresa);
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInterna ComItens(IEnumerable<EstoqueFisicoMovimentacaoInternaItem> itens)
        {
            // Stores the result of ToListEmptyWhenNull rather than the sequence that was passed
            // in.
            Itens = itens.ToListEmptyWhenNull();
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInterna ComEstoqueFisicoOrigemReferencia(ObjectId estoqueFisicoOrigemReferencia)
        {
            EstoqueFisicoOrigemReferencia = estoqueFisicoOrigemReferencia;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInterna ComEstoqueFisicoDestinoReferencia(ObjectId estoqueFisicoDestinoReferencia)
        {
            EstoqueFisicoDestinoReferencia = estoqueFisicoDestinoReferencia;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInterna ComColaboradorReferencia(ObjectId colaboradorReferencia)
        {
            ColaboradorReferencia = colaboradorReferencia;
            return this;
        }

        public virtual EstoqueFisicoMovimentacaoInterna ComObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }

        /// <summary>
        /// Returns a different instance from the builder, passing no id, so the constructor's
        /// default ObjectId reaches base. The Itens reference is handed over as it is.
        /// </summary>
        public virtual EstoqueFisicoMovimentacaoInterna Build()
        {
            return new EstoqueFisicoMovimentacaoInterna(NomeUsuario, Itens, EstoqueFisicoOrigemReferencia, EstoqueFisicoDestinoReferencia, EmpresaReferencia, ColaboradorReferencia, Observacao);
        }

        #endregion

        /// <summary>
        /// Always false, so serializers that follow the ShouldSerialize naming pattern leave out
        /// the loaded origin stock object. Only its reference is kept.
        /// </summary>
        public virtual bool ShouldSerializeEstoqueFisicoOrigem()
        {
            return false;
        }

        /// <summary>
        /// Same rule for the loaded destination stock object.
        /// </summary>
        public virtual bool ShouldSerializeEstoqueFisicoDestino()
        {
            return false;
        }
    }
}
