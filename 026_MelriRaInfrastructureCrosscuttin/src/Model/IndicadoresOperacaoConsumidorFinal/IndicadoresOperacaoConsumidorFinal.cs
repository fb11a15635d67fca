using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal
{
    /// <summary>
    /// The values of IndicadorOperacaoConsumidorFinal, found by their code.
    /// </summary>
    public static class IndicadoresOperacaoConsumidorFinal
    {
        /// <summary>
        /// A new list on every read, so no caller shares or changes a stored one.
        /// </summary>
        public static IEnumerable<IndicadorOperacaoConsumidorFinal> Dados => new IndicadorOperacaoConsumidorFinal[]
        {
            new Normal(), new ConsumidorFinal()
        };

        /// <summary>
        /// A new instance of the one with the code; null when none has it.
        /// </summary>
        public static IndicadorOperacaoConsumidorFinal ObterPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        public static IndicadorOperacaoConsumidorFinal ObterConsumidorFinal() => new ConsumidorFinal();

        public static IndicadorOperacaoConsumidorFinal ObterNormal() => new Normal();
    }
}
