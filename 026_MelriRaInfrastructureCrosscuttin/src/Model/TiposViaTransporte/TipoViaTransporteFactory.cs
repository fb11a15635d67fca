namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Builds a TipoViaTransporte from its code.
    /// </summary>
    public class TipoViaTransporteFactory
    {
        public static TipoViaTransporteFactory Init() => new TipoViaTransporteFactory();

        /// <summary>
        /// The value of the code; null when none has it.
        /// </summary>
        public TipoViaTransporte Criar(int codigo) => TiposViaTransporte.ObterPorCodigo(codigo);
    }
}
