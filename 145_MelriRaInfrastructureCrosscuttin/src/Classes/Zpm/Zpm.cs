/*
 * Builds the ECF driver for this brand: the model overload returns ZpmDataregisQuick for the
 * DataregisQuick model and ZpmDefault for any other model.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public class Zpm : IEcfMarcaFactory
    {
        public IEcf CriarEcf()
        {
            return new ZpmDefault();
        }

        public IEcf CriarEcf(ModeloEcf modelo)
        {
            if (modelo == ModeloEcf.DataregisQuick)
                return new ZpmDataregisQuick();

            return new ZpmDefault();
        }
    }
}
