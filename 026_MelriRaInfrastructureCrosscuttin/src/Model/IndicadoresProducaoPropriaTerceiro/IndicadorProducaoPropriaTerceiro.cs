using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro
{
    /// <summary>
    /// Whether a product is made by the company itself or by a third party (P or T).
    /// </summary>
    public abstract class IndicadorProducaoPropriaTerceiro : CodigoDescricao
    {
        protected IndicadorProducaoPropriaTerceiro()
        {
        }

        protected IndicadorProducaoPropriaTerceiro(int codigo, string descricao, string indicador) : base(codigo, descricao)
        {
            Indicador = indicador;
        }

        public string Indicador { get; protected set; }
    }
}
