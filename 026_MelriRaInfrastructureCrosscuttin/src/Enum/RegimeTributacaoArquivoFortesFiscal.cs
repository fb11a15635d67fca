using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Tax regime chosen for the accounting-system export of fiscal records; it decides which records
    /// carry their PIS and COFINS fields. The records name the cumulative regime (lucro presumido)
    /// and the non-cumulative one (lucro real) under several names, kept here as aliases.
    /// </summary>
    public enum RegimeTributacaoArquivoFortesFiscal
    {
        [Descricao("Normal")]
        Normal = 0,

        [Descricao("Lucro presumido")]
        LucroPresumido = 1,
        LUCRO_PRESUMIDO = LucroPresumido,
        RegimeCumulativo = LucroPresumido,
        CumulativoSimples = LucroPresumido,

        [Descricao("Lucro real")]
        LucroReal = 2,
        LUCRO_REAL = LucroReal,
        Real = LucroReal,
        RegimeNaoCumulativo = LucroReal,
        NaoCumulativo = LucroReal,

        [Descricao("Regime misto")]
        RegimeMisto = 3,

        [Descricao("Médio detalhado")]
        MedioDetalhado = 4,

        [Descricao("Médio simplificado")]
        MedioSimplificado = 5
    }
}
