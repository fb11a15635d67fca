/*
 * Gathers the data for an item from strings and a decimal through chainable setters. Criar then
 * passes it to the ItemPromocao constructor, where the price is validated.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    public class ItemPromocaoFactory
    {
        #region Fields

        private ObjectId precoReferencia;
        private decimal precoPromocional;
        private ObjectId empresaReferencia;

        #endregion Fields

        #region Methods

        public virtual ItemPromocaoFactory SetarPrecoReferencia(string precoReferencia)
        {
            // TryParse's boolean result is discarded, so text that cannot be parsed raises no
            // error at this step.
            ObjectId.TryParse(precoReferencia, out this.precoReferencia);
            return this;
        }

        public virtual ItemPromocaoFactory SetarPrecoPromocional(decimal precoPromocional)
        {
            this.precoPromocional = precoPromocional;
            return this;
        }

        public virtual ItemPromocaoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            ObjectId.TryParse(empresaReferencia, out this.empresaReferencia);
            return this;
        }

        public virtual ItemPromocao Criar()
        {
            // If SetarPrecoPromocional was never called, the price is still zero, and the
            // ItemPromocao constructor's assertion rejects it.
            return new ItemPromocao(this.precoReferencia, this.precoPromocional, this.empresaReferencia);
        }

        #endregion Methods

    }
}
