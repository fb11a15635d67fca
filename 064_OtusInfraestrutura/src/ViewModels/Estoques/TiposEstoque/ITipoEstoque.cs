/*
 * Generic holder exposing a ViewModel whose type must be TipoEstoqueBaseViewModel or a subclass.
 */
namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public interface ITipoEstoque<TViewModel> where TViewModel : TipoEstoqueBaseViewModel
    {
        TViewModel ViewModel { get; }
    }
}
