namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal
{
    /// <summary>
    /// Builds a IndicadorOperacaoConsumidorFinal from its code.
    /// </summary>
    public class IndicadorOperacaoConsumidorFinalFactory
    {
        public static IndicadorOperacaoConsumidorFinalFactory Init() => new IndicadorOperacaoConsumidorFinalFactory();

        /// <summary>
        /// The value of the code; null when none has it.
        /// </summary>
        public IndicadorOperacaoConsumidorFinal Criar(int codigo) => IndicadoresOperacaoConsumidorFinal.ObterPorCodigo(codigo);
    }
}
