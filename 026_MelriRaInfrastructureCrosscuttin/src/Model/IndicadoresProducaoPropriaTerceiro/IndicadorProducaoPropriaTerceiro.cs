using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro
{
    /// <summary>
    /// Whether a product is made by the company itself or by a third party (IPPT of the PAF-ECF
    /// files).
    /// </summary>
    public abstract class IndicadorProducaoPropriaTerceiro : CodigoDescricao
    {
        protected IndicadorProducaoPropriaTerceiro()
        {
        }

        protected IndicadorProducaoPropriaTerceiro(int codigo, string descricao, Ippt tipo) : base(codigo, descricao)
        {
            Tipo = tipo;
        }

        /// <summary>
        /// The indicator the PAF-ECF files write.
        /// </summary>
        public Ippt Tipo { get; protected set; }
    }
}
