/*
 * A breed record that is created and changed through a fluent builder on itself. Criar returns a
 * blank instance from the parameterless constructor, the Com* methods set Id, Versao, Ativo and
 * Descricao on that same instance, and Build passes those values to the full constructor. The full
 * constructor validates the description and fills search information from its words, so only
 * objects from Build carry search terms.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using ADMEntity = MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais.RacaAnimal;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais
{
    [CollectionName(@"RacaAnimal")]
    public class RacaAnimal : Entity
    {
        #region properties

        public virtual string Descricao { get; protected set; }

        #endregion

        #region constructor
        private RacaAnimal()
        {
        }

        /// <summary>
        /// Ativo, versao and id have defaults, so Build's four arguments fully decide the entity's
        /// state.
        /// </summary>
        private RacaAnimal(string descricao
            , bool ativo = true
            , System.TimeSpan versao = default(System.TimeSpan)
            , MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))
            : base(ativo, versao, id)
        {
            // Rejects a description shorter than one character; the message is formatted with the
            // property name and the runtime type name.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            this.Descricao = descricao;
            AdicionarInformacaoPesquisa();
        }

        #endregion constructor

        #region functions

        public virtual void AdicionarInformacaoPesquisa()
        {
            // The parameterless Split breaks on whitespace, so "Pastor Alemão" gives two terms;
            // Descricao must not be null here.
            AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        public virtual void RecriarInformacaoPesquisa()
        {
            // Clearing first keeps terms from an earlier description from piling up with the new
            // ones.
            this.LimparInformacoesPesquisa();
            AdicionarInformacaoPesquisa();
        }

        public static RacaAnimal Criar()
        {
            return new RacaAnimal();
        }

        public virtual RacaAnimal ComId(string id)
        {
            MongoDB.Bson.ObjectId idParse;
            // On a failed parse idParse keeps the default ObjectId, and that default is still
            // assigned.
            MongoDB.Bson.ObjectId.TryParse(id, out idParse);
            this.Id = idParse;
            return this;
        }

        public virtual RacaAnimal ComVersao(System.TimeSpan versao)
        {
            this.Versao = versao;
            return this;
        }

        public virtual RacaAnimal ComAtivo(bool ativo)
        {
            this.Ativo = ativo;
            return this;
        }

        public virtual RacaAnimal ComDescricao(string descricao)
        {
            // No validation here; an empty description only fails later, in Build.
            this.Descricao = descricao;
            return this;
        }

        public virtual ADMEntity Build()
        {
            return new ADMEntity(this.Descricao
                , this.Ativo
                , this.Versao
                , this.Id);
        }

        #endregion functions
    }
}
