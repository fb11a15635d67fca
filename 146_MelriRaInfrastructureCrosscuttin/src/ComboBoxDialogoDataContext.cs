using System.Collections.Generic;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Asks the user to pick one of the items, shown by their displayMember property; the first
    /// item starts selected.
    /// </summary>
    public class ComboBoxDialogoDataContext<T> : DialogoDataContext
    {
        public ComboBoxDialogoDataContext(string mensagem, string titulo, IEnumerable<T> itens, string displayMember, bool permiteFechar = true)
            : base(mensagem, true, HorizontalAlignment.Center, permiteFechar)
        {
            Titulo = titulo;
            DisplayMember = displayMember;
            Lista = new Lista<T>(itens);
        }

        public override string Titulo { get; }

        public string DisplayMember { get; }

        public Lista<T> Lista { get; }
    }
}
