using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco
{
    public class Acrescimo : TipoOperacao, ITipoOperacao
    {
        /// <summary>
        /// Calcula o valor incrimentando o percentual.
        /// </summary>
        /// <param name="valor">Valor para calculo do <see cref="Percentual"/>.</param>
        /// <returns>Valor incrementado com o percentual.</returns>
        public virtual decimal Calcular(decimal valor)
        {
            // Adds Percentual percent of the value, e.g. 200 with Percentual 10 gives 200 + 20 =
            // 220.
            return valor + (valor * (Percentual / 100));
        }
    }
}
