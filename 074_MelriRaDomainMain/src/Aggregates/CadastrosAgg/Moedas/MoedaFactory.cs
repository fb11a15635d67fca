/*
 * Builds a Moeda fluently from a stored description and quotation, plus the inherited Ativo,
 * Versao and Id.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Moedas
{
    public class MoedaFactory : FactoryEntityBase<MoedaFactory>
    {
        private string _descricao;
        /// <summary>
        /// Stays 0 unless SetarCotacao is called, and the Moeda constructor requires a quotation
        /// above 0.
        /// </summary>
        private decimal _cotacao;

        public virtual MoedaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual MoedaFactory SetarCotacao(decimal cotacao)
        {
            _cotacao = cotacao;
            return this;
        }

        public virtual Moeda Criar()
        {
            return new Moeda(_descricao, _cotacao, Ativo, Versao, Id);
        }
    }
}
