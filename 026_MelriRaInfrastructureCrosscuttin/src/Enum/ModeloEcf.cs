namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Model of a fiscal printer (ECF), for the brands whose driver differs by model. The terminal's
    /// settings hold the model by name.
    /// </summary>
    public enum ModeloEcf
    {
        NaoDefinido = 0,
        MP4000,
        MP4200,
        MP7000,
        BEMATECH_MP4200TH1,
        BEMATECH_MP4200THF,
        EpsonTmH6000Fbiii,
        EpsonTmT81Fbiii,
        EpsonTmT88Fbiii,
        EpsonTmT800F,
        EpsonTmT900F,
        SWEDA_SW425FR,
        SWEDA_SW450MFD,
        DataregisQuick
    }
}
