/*
 * Choice "Divide"; its Valor false becomes the DTO's Multiplicacao flag.
 */
namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class Divisao : Opcao
    {
        public Divisao() : base("Divide", false)
        {
        }
    }
}
