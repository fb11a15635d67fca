/*
 * Collects a description through SetarDescricao and, in Criar, passes it with the inherited Ativo,
 * Versao and Id to the validating Segmentacao constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes
{
    public class SegmentacaoFactory : Core.FactoryEntityBase<SegmentacaoFactory>
    {
        private string DS_DESCRICAO;

        public virtual SegmentacaoFactory SetarDescricao(string descricao)
        {
            this.DS_DESCRICAO = descricao;
            return this;
        }

        public virtual Segmentacao Criar()
        {
            return new Segmentacao(this.DS_DESCRICAO, this.Ativo, this.Versao, this.Id);
        }
    }
}
