namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The model of a fiscal printer (ECF).
    /// </summary>
    public enum ModeloEcf
    {
        NaoDefinido = 0,
        SWEDA_SW425FR = 1,
        SWEDA_SW450MFD = 2,
        BEMATECH_MP4200THF = 3,
        BEMATECH_MP4200TH1 = 4,
        MP4000 = 5,
        MP4200 = 6,
        MP7000 = 7,
        EpsonTmH6000Fbiii = 8,
        EpsonTmT81Fbiii = 9,
        EpsonTmT88Fbiii = 10,
        EpsonTmT800F = 11,
        EpsonTmT900F = 12,
        DataregisQuick = 13
    }
}
