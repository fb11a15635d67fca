/*
 * Layout contract built on WPF types: height and width as strings, grid row, column and their
 * spans, a z-order and a Thickness margin, with Update and Reset operations.
 */
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IResolucao
    {
        string Altura { get; }
        string Largura { get; }
        int PosicaoZ { get; }
        int Linha { get; }
        int Coluna { get; }
        int LinhaSpan { get; }
        int ColunaSpan { get; }
        Thickness Margem { get; }
        void Update();
        void Reset();
    }
}
