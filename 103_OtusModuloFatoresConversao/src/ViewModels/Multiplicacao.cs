/*
 * Choice "Multiplica"; its Valor true becomes the DTO's Multiplicacao flag.
 */
namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class Multiplicacao : Opcao
    {
        public Multiplicacao() : base("Multiplica", true)
        {

        }
    }
}
