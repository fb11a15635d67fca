/*
 * Holds a named set of twelve monthly decimal values, one per calendar month, as an Entity. The
 * full constructor checks the description, copies every month value and passes the description's
 * words to AdicionarInformacaoPesquisa. ObterValorMeta then reads one month back by its number.
 * Properties have protected setters, so only this class or a subclass can change them after
 * construction.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;

using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas
{
    [CollectionName("Metas")]
    public class Meta : Entity
    {
        /// <summary>
        /// ativo, versao and id go to the Entity base first; their defaults are true, a zero
        /// TimeSpan and an empty ObjectId.
        /// </summary>
        public Meta(string descricao, decimal janeiro, decimal fevereiro, decimal marco, decimal abril, decimal maio, decimal junho,
                    decimal julho, decimal agosto, decimal setembro, decimal outubro, decimal novembro, decimal dezembro,
                    Boolean ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Requires a Descricao of at least one character; this check runs before any property
            // is assigned.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));

            this.Descricao = descricao;
            this.Janeiro = janeiro;
            this.Fevereiro = fevereiro;
            this.Marco = marco;
            this.Abril = abril;
            this.Maio = maio;
            this.Junho = junho;
            this.Julho = julho;
            this.Agosto = agosto;
            this.Setembro = setembro;
            this.Outubro = outubro;
            this.Novembro = novembro;
            this.Dezembro = dezembro;

            // Split with no arguments breaks on whitespace, so "Meta Loja Centro" gives three
            // words; two spaces in a row give an empty entry that is passed along too.
            this.AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        /// <summary>
        /// Skips the description check and the search words, leaving Descricao null and every month
        /// at zero.
        /// </summary>
        public Meta()
        {
        }

        public virtual string Descricao { get; protected set; }
        public virtual decimal Janeiro { get; protected set; }
        public virtual decimal Fevereiro { get; protected set; }
        public virtual decimal Marco { get; protected set; }
        public virtual decimal Abril { get; protected set; }
        public virtual decimal Maio { get; protected set; }
        public virtual decimal Junho { get; protected set; }
        public virtual decimal Julho { get; protected set; }
        public virtual decimal Agosto { get; protected set; }
        public virtual decimal Setembro { get; protected set; }
        public virtual decimal Outubro { get; protected set; }   
        public virtual decimal Novembro { get; protected set; }
        public virtual decimal Dezembro { get; protected set; }
      
        /// <summary>
        /// Months 1 to 11 map to Janeiro through Novembro; every other value, including 12, 0, 13
        /// or a negative, falls to default, so ObterValorMeta(0) returns the Dezembro value instead
        /// of failing.
        /// </summary>
        public virtual decimal ObterValorMeta(int mes)
        {
            switch (mes)
            {
                case 1:
                    return Janeiro;
                case 2:
                    return Fevereiro;
                case 3:
                    return Marco;
                case 4:
                    return Abril;
                case 5:
                    return Maio;
                case 6:
                    return Junho;
                case 7:
                    return Julho;
                case 8:
                    return Agosto;
                case 9:
                    return Setembro;
                case 10:
                    return Outubro;
                case 11:
                    return Novembro;
                default:
                    return Dezembro;
            }
        }
    }
}
