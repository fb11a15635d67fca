/*
 * Editable form for the print DTO; the constructor wraps the DTO in the print view model, puts
 * that view model in the "Imprimir" tab and registers the tab through AdicionarProjetarAbas.
 */
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class ImprimirLivroMovimentacaoCombustivelFormulario : FormularioEditavel<ImprimirLivroMovimentacaoCombustivel>
    {
        public ImprimirLivroMovimentacaoCombustivelFormulario(ImprimirLivroMovimentacaoCombustivel dto) : base(dto)
        {
            AdicionarProjetarAbas(new ImprimirLivroMovimentacaoCombustivelAbaViewModel(new ImprimirLivroMovimentacaoCombustivelViewModel(dto)));
        }
    }
}
