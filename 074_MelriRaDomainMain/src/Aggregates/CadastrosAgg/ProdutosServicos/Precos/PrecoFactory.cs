/*
 * Fluent builder for Preco that gathers the sale price, the cost price and a user name. It passes
 * the Id from EntityBaseFactory into the new entity.
 */
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos
{
    public class PrecoFactory : EntityBaseFactory<PrecoFactory>
    {
        #region Attributes
		
		private IPrecoBase _precoVenda;
		private IPrecoBase _precoCusto;
		private string _nomeUsuario;

		#endregion

        #region Methods

        public virtual PrecoFactory SetarPrecoVenda(IPrecoBase venda)
        {
            _precoVenda = venda;
            return this;
        }

        public virtual PrecoFactory SetarPrecoCusto(IPrecoBase custo)
        {
            _precoCusto = custo;
            return this;
        }

		public virtual PrecoFactory SetarNomeUsuario(string nomeUsuario)
		{
			_nomeUsuario = nomeUsuario;
			return this;
		}

		public virtual Preco Criar()
        {
            // The as casts turn a value that is not a Venda or a Custo into null instead of
            // throwing.
            return new Preco(_precoVenda as Venda, _precoCusto as Custo, _nomeUsuario, Id);
        }
        #endregion
    }
}
