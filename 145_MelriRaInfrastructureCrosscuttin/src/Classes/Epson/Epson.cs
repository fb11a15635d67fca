/*
 * Builds Epson fiscal printer objects behind IEcfMarcaFactory; callers either take the default
 * implementation or pass a ModeloEcf value, which is mapped to its matching model class, with a
 * new instance on each call.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public class Epson : IEcfMarcaFactory
    {
        public IEcf CriarEcf()
        {
            return new EpsonDefault();
        }

        public IEcf CriarEcf(ModeloEcf modelo)
        {
            switch (modelo)
            {
                case ModeloEcf.EpsonTmH6000Fbiii:
                    return new EpsonTmh6000Fbiii();
                case ModeloEcf.EpsonTmT81Fbiii:
                    return new EpsonTmt81Fbiii();
                case ModeloEcf.EpsonTmT88Fbiii:
                    return new EpsonTmt88Fbiii();
                case ModeloEcf.EpsonTmT800F:
                    return new EpsonTmt800F();
                case ModeloEcf.EpsonTmT900F:
                    return new EpsonTmt900F();
                // Any model without its own case, including non-Epson values, falls back to
                // EpsonDefault, the same type the parameterless overload returns.
                default:
                    return new EpsonDefault();
            }
        }
    }
}
