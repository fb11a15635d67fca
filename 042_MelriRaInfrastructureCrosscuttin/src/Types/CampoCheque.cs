/*
 * Field ids with implicit values 0 to 4, sent to Imprecheq_CampoCheque.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Types
{
    public enum CampoCheque
    {
        Favorecido,
        Cidade,
        CodigoBanco,
        Valor,
        Data
    }
}
