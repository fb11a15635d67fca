/*
 * Seven serial states valued 0 to 6 in declaration order.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoSerial
    {
        Gerado,
        Exportado,
        Gravado,
        Vinculado,
        Habilitado,
        Atualizacao,
        Cancelado
    }
}
