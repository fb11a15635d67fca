/*
 * Fluent builder for Frete: each Setar method stores one value and returns the factory for
 * chaining. Criar passes the stored values, with the base factory's Ativo, Versao and Id, to the
 * validating Frete constructor.
 */
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Fretes
{
    public class FreteFactory : FactoryEntityBase<FreteFactory>
    {
        private string _descricao;
        private ObjectId _empresaReferencia;
        private decimal _valor;

        public FreteFactory() : base() { }

        public virtual FreteFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual FreteFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public virtual FreteFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // An unparseable string leaves _empresaReferencia at the default ObjectId, which the
            // Frete constructor then rejects in Criar.
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);
            return this;
        }

        public virtual Frete Criar()
        {
            return new Frete(_descricao, _valor, _empresaReferencia, this.Ativo, this.Versao, this.Id);
        }
    }
}
