/*
 * Builder for LinhaColuna that stores a description and passes it, with the base factory's Id, to
 * the constructor. The base factory's Ativo and Versao are not used.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades
{
    public class LinhaColunaFactory : FactoryEntityBase<LinhaColunaFactory>
    {
        private string _descricao;

        public LinhaColunaFactory() : base() { }

        public virtual LinhaColunaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual LinhaColuna Criar()
        {
            return new LinhaColuna(_descricao, this.Id);
        }
    }
}
