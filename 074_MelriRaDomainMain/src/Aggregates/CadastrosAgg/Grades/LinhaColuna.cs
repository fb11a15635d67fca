/*
 * A named row or column value stored in the LinhasColunas collection. Its description is validated
 * and split into search terms when it is constructed.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades
{
    [CollectionName("LinhasColunas")]
    public class LinhaColuna : EntityBase
    {
        /// <summary>
        /// Built on EntityBase with only an id, so unlike Frete it carries no Ativo or Versao. The
        /// parameterless constructor skips the description check.
        /// </summary>
        public LinhaColuna(string descricao, ObjectId id = new ObjectId())
            : base(id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            Descricao = descricao;

            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        [UniqueProperty("Descricao")]
        public virtual string Descricao { get; protected set; }

        public LinhaColuna() { }
    }
}
