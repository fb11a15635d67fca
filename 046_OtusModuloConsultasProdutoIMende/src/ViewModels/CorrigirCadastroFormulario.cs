/*
 * Edit form for a ProdutoDevolvido, holding one correction tab with a CorrigirCadastroViewModel
 * built from the form's Dto and the IMendes API service.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
    public class CorrigirCadastroFormulario : FormularioEntity<ProdutoDevolvido>
    {

        public CorrigirCadastroFormulario(ProdutoDevolvido produtoDevolvido, ApiIMendesService apiIMendesService)
            : base(produtoDevolvido)
        {
            AdicionarProjetarAbas(new CorrigirCadastroAbaViewModel(new CorrigirCadastroViewModel(Dto, apiIMendesService)));
        }
    }
}
