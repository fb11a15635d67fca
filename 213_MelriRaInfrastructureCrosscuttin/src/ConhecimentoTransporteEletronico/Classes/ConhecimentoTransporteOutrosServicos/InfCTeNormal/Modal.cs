/*
 * Abstract base for modal data, so InfModal can hold a subtype polymorphically.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal
{
    public abstract class Modal
    {
        protected Modal() {}
    }
}
