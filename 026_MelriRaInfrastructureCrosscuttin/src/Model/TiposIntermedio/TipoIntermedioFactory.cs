namespace MelriRa.Infrastructure.Crosscutting.Model.TiposIntermedio
{
    /// <summary>
    /// Builds a TipoIntermedio from its code.
    /// </summary>
    public class TipoIntermedioFactory
    {
        public static TipoIntermedioFactory Init() => new TipoIntermedioFactory();

        /// <summary>
        /// The value of the code; null when none has it.
        /// </summary>
        public TipoIntermedio Criar(int codigo) => TiposIntermedio.ObterPorCodigo(codigo);
    }
}
