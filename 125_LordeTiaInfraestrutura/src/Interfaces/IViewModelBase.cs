/*
 * Declares a view model exposing change notification, Cor, Valido, DescricaoBotaoAvancar and the
 * Avancar action.
 */
using System.ComponentModel;

namespace LordeTia.Infraestrutura.Interfaces
{
    public interface IViewModelBase
    {
        event PropertyChangedEventHandler PropertyChanged;
        ICor Cor { get; }
        bool Valido { get; }
        string DescricaoBotaoAvancar { get; }
        void Avancar();
    }
}
