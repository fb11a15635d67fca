/*
 * Declares an empty view model class that holds no state and has no behavior.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.ImpostoImportacao
{
    public class AdicaoImportacaoViewModel
    {
    }
}
