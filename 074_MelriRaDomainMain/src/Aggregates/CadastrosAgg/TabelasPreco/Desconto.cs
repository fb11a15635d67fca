using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public class Desconto : TipoOperacao, ITipoOperacao
    {
        /// <summary>
        /// Calcula o valor decrementando o percentual.
        /// </summary>
        /// <param name="valor">Valor para calculo do <see cref="Percentual"/>.</param>
        /// <returns>Valor decrementado com o percentual.</returns>
        public virtual decimal Calcular(decimal valor)
        {
            // Subtracts Percentual percent of the value, e.g. 200 with Percentual 10 gives 180.
            // Above 100 the result goes negative.
            return valor - (valor * (Percentual / 100));
        }
    }
}
