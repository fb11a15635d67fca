namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// CLAS_ESTAB_IND of record 0002, written with two digits (00 to 09).
    /// </summary>
    public enum ClassificacaoContribuintesIPISpedFiscal
    {
        IndustrialTransformacao = 0,
        IndustrialBeneficiamento = 1,
        IndustrialMontagem = 2,
        IndustrialAcondicionamentoOuReacondicionamento = 3,
        IndustrialRenovacaoOuRecondicionamento = 4,
        EquiparadoAIndustrialPorOpcao = 5,
        EquiparadoAIndustrialImportacaoDireta = 6,
        EquiparadoAIndustrialPorLeiEspecifica = 7,
        EquiparadoAIndustrialNaoEnquadrado = 8,
        Outros = 9
    }
}
