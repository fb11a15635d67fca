/*
 * Freight modes use codes 1, 2, 3 and 9, so zero, the default, matches no member.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum ModalidadeFrete
    {
        PorContaEmitente = 1,
        PorContaDestinatarioRemetente = 2,
        PorContaTerceiro = 3,
        SemFrete = 9,
        /// <summary>
        /// Aliases share values, so Enum.ToString may print either name.
        /// </summary>
        FretePorContaDoDestinatario = PorContaDestinatarioRemetente,
        FretePorContaDoRemetente = PorContaEmitente
    }
}
