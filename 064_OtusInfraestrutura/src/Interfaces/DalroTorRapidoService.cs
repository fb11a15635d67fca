/*
 * Quick-access contract over ItemAcessoRapido entries: AdicionarModulo adds one, Pesquisar takes a
 * search string, UltimosModulos lists entries, and PodeUsar, SistemaBloqueado and a settable WPF
 * command complete it.
 */
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.Windows.Input;

namespace Otus.Infraestrutura.Interfaces
{
    public interface DalroTorRapidoService
    {
        void AdicionarModulo(ItemAcessoRapido modulo);
        IList<ItemAcessoRapido> Pesquisar(string informacao);
        IList<ItemAcessoRapido> UltimosModulos { get; }
        bool PodeUsar { get; }
        ICommand AbrirAcessoRapidoCommand { get; set; }
        bool SistemaBloqueado { get; set; }
    }
}
