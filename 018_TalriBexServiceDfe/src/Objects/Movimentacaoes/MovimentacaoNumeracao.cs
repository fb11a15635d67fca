/*
 * Immutable holder of a movement sequence entry: its sequence type, series and numeric value, all
 * set once in the constructor without validation.
 */
using TalriBex.Framework.Models.Enums.Movimentacoes;

namespace TalriBex.ServiceDfe.Objects.Movimentacaoes
{
    public class MovimentacaoNumeracao
    {
        public MovimentacaoNumeracao(TipoSequenciaMovimentacao tipoSequenciaMovimentacao, int serie, long valor)
        {
            TipoSequenciaMovimentacao = tipoSequenciaMovimentacao;
            Serie = serie;
            Valor = valor;
        }

        public TipoSequenciaMovimentacao TipoSequenciaMovimentacao { get; private set; }

        public int Serie { get; private set; }

        public long Valor { get; private set; }
    }
}
