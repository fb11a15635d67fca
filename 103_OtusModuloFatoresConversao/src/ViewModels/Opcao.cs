/*
 * Base for the selectable operations: a display text plus the bool that FatorConversaoViewModel
 * stores as the DTO's Multiplicacao flag.
 */
namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public abstract class Opcao
    {
        protected Opcao(string descricao, bool valor)
        {
            Descricao = descricao;
            Valor = valor;
        }

        public string Descricao { get; protected set; }

        public bool Valor { get; protected set; }
    }
}
