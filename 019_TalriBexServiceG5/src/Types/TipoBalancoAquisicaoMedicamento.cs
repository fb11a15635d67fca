/*
 * The four quarters are valued 0 to 3, and Anual is 4.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoBalancoAquisicaoMedicamento
    {
        PrimeiroTrimestre,
        SegundoTrimestre,
        TerceiroTrimestre,
        QuartoTrimestre,
        Anual
    }
}
