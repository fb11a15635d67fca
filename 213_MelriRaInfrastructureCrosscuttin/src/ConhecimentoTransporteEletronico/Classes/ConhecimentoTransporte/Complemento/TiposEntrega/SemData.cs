/*
 * The semData choice, which carries no fields of its own; the constructor fixes TipoPeriodo at 0.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento.TiposEntrega
{
    public class SemData : ComDataBase
    {
        /// <summary>
        /// Sem data definida
        /// </summary>
        public SemData()
        {
            TipoPeriodo = 0;
        }
    }
}
