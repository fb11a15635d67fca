/*
 * Builds a TipoSegmentacao fluently: SetarDescricao stores the description and returns the factory
 * for chaining, then Criar passes it along with Ativo, Versao and Id to the entity constructor.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao
{
    public class TipoSegmentacaoFactory : FactoryEntityBase<TipoSegmentacaoFactory>
    {
        public virtual TipoSegmentacaoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }
        public virtual TipoSegmentacao Criar()
        {
            // If SetarDescricao was never called, the description passed here is null.
            return new TipoSegmentacao(_descricao, Ativo, Versao, Id);
        }

        private string _descricao { get; set; }



        public TipoSegmentacaoFactory() : base()
        {

        }
    }
}
