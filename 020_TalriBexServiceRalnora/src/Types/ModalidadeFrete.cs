/*
 * Freight responsibility: values 1 to 3, plus 9 for no freight.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum ModalidadeFrete
    {
        PorContaEmitente = 1,
        PorContaDestinatarioRemetente = 2,
        PorContaTerceiro = 3,
        SemFrete = 9
    }
}
