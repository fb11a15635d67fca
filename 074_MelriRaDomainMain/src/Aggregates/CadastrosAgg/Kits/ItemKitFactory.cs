/*
 * Collects a product reference, quantity and sale price through chainable setters, then Criar
 * hands them to the ItemKit constructor, which does all the validation.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits
{
    public class ItemKitFactory
    {
        #region Propriedades

        private ObjectId _produtoReferencia;
        private decimal _quantidade;
        private decimal _precoVenda;

        #endregion Propriedades 

        #region Setter methods

        public virtual ItemKitFactory SetarProdutoReferencia(string produtoReferencia)
        {
            // If the text does not parse, TryParse leaves the field as ObjectId.Empty, which the
            // ItemKit constructor checks through IsDefaultOrEmpty.
            ObjectId.TryParse(produtoReferencia, out _produtoReferencia);
            return this;
        }
        public virtual ItemKitFactory SetarQuantidade(decimal quantidade)
        {
            _quantidade = quantidade;
            return this;
        }
        public virtual ItemKitFactory SetarPrecoVenda(decimal precoVenda)
        {
            _precoVenda = precoVenda;
            return this;
        }
        #endregion Metodos privados

        #region Métodos públicos

        /// <summary>
        /// A quantity or price that was never set stays 0 and fails the constructor's
        /// greater-than-zero checks.
        /// </summary>
        public virtual ItemKit Criar()
        {
            return new ItemKit(_produtoReferencia, _quantidade, _precoVenda);
        }

        #endregion Métodos públicos
    }
}
