using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante
{
    /// <summary>
    /// Whether the product is made in a relevant scale (indEscala of the NF-e): S, N or not
    /// applicable.
    /// </summary>
    public abstract class IndicadorEscalaRelevante : CodigoDescricao
    {
        protected IndicadorEscalaRelevante()
        {
        }

        protected IndicadorEscalaRelevante(int codigo, string descricao, string indicador) : base(codigo, descricao)
        {
            Indicador = indicador;
        }

        /// <summary>
        /// The letter the NF-e writes (S or N), empty when not applicable.
        /// </summary>
        public string Indicador { get; protected set; }
    }
}
