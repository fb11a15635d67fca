/*
 * Medicine classes with explicit codes: similar 1, generic 2, brand 3.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types
{
    public enum TipoMedicamento
    {
        Similar = 1,
        Generico = 2,
        EticoOuMarca = 3
    }
}
