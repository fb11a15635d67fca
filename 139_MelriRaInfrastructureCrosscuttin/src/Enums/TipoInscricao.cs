/*
 * Registration kinds: 0 means exempt or not informed, and values 4 to 8 are unassigned.
 */
namespace MelriRa.Infrastructure.Crosscutting.Boleto.Enums
{
    public enum TipoInscricao
    {
        IsentoOuNaoInformado = 0,
        Cpf = 1,
        CgcOuCnpj = 2,
        PisOuPasep = 3,
        Outros = 9
    }
}
