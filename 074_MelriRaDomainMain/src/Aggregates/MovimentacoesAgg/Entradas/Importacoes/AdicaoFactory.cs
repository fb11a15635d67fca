/*
 * AdicaoFactory builds an Adicao step by step. Each Setar method stores one value in a private
 * field and returns the same factory, so calls can be chained in any order. Criar then passes
 * every stored value to the Adicao constructor, and all validation happens in that constructor.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes
{
    public class AdicaoFactory
    {
        public virtual AdicaoFactory SetarNumero(int numero)
        {
            _numero = numero;

            return this;
        }

        public virtual AdicaoFactory SetarSequencia(int sequencia)
        {
            _sequencia = sequencia;

            return this;
        }

        public virtual AdicaoFactory SetarCodigoFabricante(string codigoFabricante)
        {
            _codigoFabricante = codigoFabricante;

            return this;
        }

        public virtual AdicaoFactory SetarValorDesconto(decimal valorDesconto)
        {
            _valorDesconto = valorDesconto;

            return this;
        }

        public virtual AdicaoFactory SetarNumeroDrawback(string numeroDrawback)
        {
            _numeroDrawback = numeroDrawback;

            return this;
        }

        /// <summary>
        /// A field that was never set keeps its default, 0 or null, so skipping SetarNumero makes
        /// the numero range check fail. The factory is not reset, so a second Criar builds a new
        /// Adicao from the same values.
        /// </summary>
        public virtual Adicao Criar()
        {
            return new Adicao(_numero, _sequencia, _codigoFabricante, _valorDesconto, _numeroDrawback);
        }

        private string _codigoFabricante;
        private int _numero;
        private int _sequencia;
        private string _numeroDrawback;
        private decimal _valorDesconto;
    }
}
