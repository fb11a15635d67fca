namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal
{
    /// <summary>
    /// Unit of a cargo quantity (cUnid of the CT-e), written as two digits.
    /// </summary>
    public enum TpUnidade
    {
        Metros = 0,
        Quilogramas = 1,
        Toneladas = 2,
        UnidadeInternacional = 3,
        Litros = 4,
        MMBTU = 5
    }
}
