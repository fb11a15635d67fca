/*
 * Lists electrical supply voltage groups numbered 1 to 14 in order. The value 0 has no member.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum GrupoDeTensaoEnergiaEletrica
    {
        A1 = 1,
        A2 = 2,
        A3 = 3,
        A3a = 4,
        A4 = 5,
        AS = 6,
        B107 = 7,
        B108 = 8,
        B209 = 9,
        B2Rural = 10,
        B2Irrigacao = 11,
        B3 = 12,
        B4a = 13,
        B4b = 14
    }
}
