/*
 * Holds one scheduled production order inside an industry programming: its ObjectId reference,
 * description, duration and a completion flag. Instances are built fluently: Criar gives an empty
 * object, the Com methods set fields on it and return that same object for chaining, and Build
 * copies the three order fields into a fresh instance. The builder never sets the completion flag;
 * it changes only through AtualizarOrdemProducao when an order with the matching Id is passed in.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes
{
    public class ItemProgramacaoIndustria
    {
		#region public virtual ObjectId OrdemProducaoReferencia { get; protected set; }
        public virtual ObjectId OrdemProducaoReferencia { get; protected set; }
		#endregion

		#region public virtual string OrdemProducaoDescricao { get; protected set; }
        public virtual string OrdemProducaoDescricao { get; protected set; }
		#endregion

		#region public virtual TimeSpan OrdemProducaoTempo { get; protected set; }
        public virtual TimeSpan OrdemProducaoTempo { get; protected set; }
		#endregion

		#region public virtual bool Concluido { get; protected set; }
        public virtual bool Concluido { get; protected set; }
		#endregion

		#region public virtual string TempoString { get; }
        /// <summary>
        /// Converts the duration to decimal hours before formatting, so 1 hour 30 minutes reaches
        /// CalculoTempo as 1.5.
        /// </summary>
        public virtual string TempoString => new CalculoTempo((decimal)OrdemProducaoTempo.TotalHours).TempoString;
		#endregion

		#region public static ItemProgramacaoIndustria Criar()
        /// <summary>
        /// Starts a builder chain; the returned instance has a default ObjectId, a null description
        /// and a zero duration until the Com methods run.
        /// </summary>
        public static ItemProgramacaoIndustria Criar() => new ItemProgramacaoIndustria();
		#endregion

		#region public virtual ItemProgramacaoIndustria ComOrdemProducaoReferencia(string ordemProducaoReferencia)
        public virtual ItemProgramacaoIndustria ComOrdemProducaoReferencia(string ordemProducaoReferencia)
        {
            // The text reference is turned into an ObjectId by the helper, so callers pass the
            // reference as a string.
            OrdemProducaoReferencia = HelperObjectId.TryParseReferencia(ordemProducaoReferencia);
            return this;
        }
		#endregion

		#region public virtual ItemProgramacaoIndustria ComOrdemProducaoDescricao(string ordemProducaoDescricao)
        public virtual ItemProgramacaoIndustria ComOrdemProducaoDescricao(string ordemProducaoDescricao)
        {
            OrdemProducaoDescricao = ordemProducaoDescricao;
			return this;
		}
		#endregion

		#region public virtual ItemProgramacaoIndustria ComOrdemProducaoTempo(TimeSpan ordemProducaoTempo)
        public virtual ItemProgramacaoIndustria ComOrdemProducaoTempo(TimeSpan ordemProducaoTempo)
        {
            OrdemProducaoTempo = ordemProducaoTempo;
            return this;
        }
		#endregion

		#region public virtual ItemProgramacaoIndustria Build()
        /// <summary>
        /// Returns a new instance rather than this, so the object used for building stays separate;
        /// Concluido is not carried over and starts false.
        /// </summary>
        public virtual ItemProgramacaoIndustria Build() => new ItemProgramacaoIndustria(
            ordemProducaoReferencia: OrdemProducaoReferencia,
            ordemProducaoDescricao: OrdemProducaoDescricao,
            ordemProducaoTempo: OrdemProducaoTempo
        );
		#endregion

		#region public virtual void AtualizarOrdemProducao(OrdemProducao ordemProducao)
        public virtual void AtualizarOrdemProducao(OrdemProducao ordemProducao)
        {
            // An order whose Id differs from the stored reference leaves Concluido untouched, so
            // the method can be called with any order and only the matching one has an effect.
            if (OrdemProducaoReferencia.Equals(ordemProducao.Id))
            {
                // The flag is reassigned on every match, so it can go back to false if the order's
                // Situacao no longer passes the Concluido check.
                Concluido = HelperObject.Is<Concluido>(ordemProducao.Situacao);
                return;
            }
        }
		#endregion

		#region private ItemProgramacaoIndustria()
        /// <summary>
        /// Both constructors are private, so outside code obtains instances only through Criar and
        /// Build.
        /// </summary>
        private ItemProgramacaoIndustria()
        {
        }
		#endregion

		#region private ItemProgramacaoIndustria(ObjectId ordemProducaoReferencia, string ordemProducaoDescricao, TimeSpan ordemProducaoTempo)
        private ItemProgramacaoIndustria(ObjectId ordemProducaoReferencia, string ordemProducaoDescricao, TimeSpan ordemProducaoTempo)
        {
            OrdemProducaoReferencia = ordemProducaoReferencia;
            OrdemProducaoDescricao = ordemProducaoDescricao;
			OrdemProducaoTempo = ordemProducaoTempo;
		}
		#endregion
	}
}
