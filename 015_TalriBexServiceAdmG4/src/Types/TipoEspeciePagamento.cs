/*
 * Payment species are numbered zero to nine without gaps, so Dinheiro is the default value.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoEspeciePagamento
    {
        Dinheiro = 0,
        Cartao = 1,
        Prazo = 2,
        Cheque = 3,
        Vale = 4,
        Convenio = 5,
        CartaoPos = 6,
        Boleto = 7,
        TEF = 8,
        Ted = 9
    }
}
