/*
 * Holds the settings for one ABC Farma import as read-only values: three tax reference strings,
 * two flags and a price type. All are fixed when the object is built and are exposed only through
 * getters.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class ImportacaoAbcFarma
    {
        public virtual string TributacaoEstadualReferencia => this._tributacaoEstadualReferencia;
        public virtual string TributacaoIbsCbsReferencia => this._tributacaoIbsCbsReferencia;
        public virtual string TributacaoIsReferencia => this._tributacaoIsReferencia;
        public virtual bool AlterarPrecoVenda => this._alterarPrecoVenda;
        public virtual bool AlterarTributacao => this._alterarTributacao;
        public virtual TipoPrecoAbcFarma TipoPrecoAbcFarma => this._tipoPrecoAbcFarma;
        private readonly string _tributacaoEstadualReferencia;
	    private readonly string _tributacaoIbsCbsReferencia;
	    private readonly string _tributacaoIsReferencia;
	    private readonly bool _alterarPrecoVenda;
	    private readonly bool _alterarTributacao;
        private readonly TipoPrecoAbcFarma _tipoPrecoAbcFarma;

        /// <summary>
        /// The parameters are not in the property order: the price-change flag is fourth, the price
        /// type fifth and the tax-change flag sixth, so positional callers must follow that order.
        /// Values are stored unchecked, and null strings are kept as given.
        /// </summary>
        public ImportacaoAbcFarma(string tributacaoEstadualReferencia, string tributacaoIbsCbsReferencia, string tributacaoIsReferencia, bool alterarPrecoVenda, TipoPrecoAbcFarma tipoPrecoAbcFarma, bool alterarTributacao)
        {
            _tributacaoEstadualReferencia = tributacaoEstadualReferencia;
            _tributacaoIbsCbsReferencia = tributacaoIbsCbsReferencia;
            _tributacaoIsReferencia = tributacaoIsReferencia;
            _alterarPrecoVenda = alterarPrecoVenda;
            _tipoPrecoAbcFarma = tipoPrecoAbcFarma;
            _alterarTributacao = alterarTributacao;
        }

        /// <summary>
        /// Leaves every string null, both flags false and the price type at its enum default. The
        /// readonly fields cannot be set after construction.
        /// </summary>
        public ImportacaoAbcFarma() { }
    }
}
