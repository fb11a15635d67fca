/*
 * Panel contract exposing read-only shortcut strings and ribbon entries, and receiving its
 * IModoFuncionamento through SetarModoFuncionamento.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPainelEsquerdo : IPainel
    {
        IReadOnlyCollection<string> Atalhos { get; }

        IEnumerable<ItemMenuAtalho> MenuRibbon { get; }

        void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento);
    }
}
