/*
 * The main printer tab, whose labels depend on DadosSistema.IsPostoCombustivel: "Ambiente de
 * impressão" and "Impressora" when it is true, otherwise "Ambiente de produção" and "Impressora e
 * tara do prato".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Impressoras
{
    public class ImpressoraAbaViewModel : AbaPrincipalViewModelBase
    {
        public ImpressoraAbaViewModel(IViewModelPrincipal viewModel)
            : base
            (
                DadosSistema.IsPostoCombustivel ? "Ambiente de impressão" : "Ambiente de produção",
                DadosSistema.IsPostoCombustivel ? "Impressora" : "Impressora e tara do prato",
                viewModel
            )
        {

        }
    }
}
