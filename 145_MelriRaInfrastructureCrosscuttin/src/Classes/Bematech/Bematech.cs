/*
 * Builds Bematech ECF objects for the IEcfMarcaFactory interface, returning a model-specific class
 * for three known models and the default class otherwise.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public class Bematech : IEcfMarcaFactory
    {
        public IEcf CriarEcf()
        {
            return new BematechDefault();
        }

        public IEcf CriarEcf(ModeloEcf modelo)
        {
            switch (modelo)
            {
                case ModeloEcf.MP4000:
                    return new BematechMp4000();
                case ModeloEcf.MP4200:
                    return new BematechMp4200();
                case ModeloEcf.MP7000:
                    return new BematechMp7000();
                // Any other ModeloEcf value, including an undefined cast integer, falls back to
                // BematechDefault instead of throwing.
                default:
                    return new BematechDefault();
            }
        }
    }
}
