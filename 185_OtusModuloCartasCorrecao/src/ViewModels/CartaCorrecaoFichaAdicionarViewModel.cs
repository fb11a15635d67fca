/*
 * Provides the add form for a correction letter, which gets its movimentacao from the navigation
 * parameters. After the base handles the parameters, the "movimentacao" entry is passed into the
 * form.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Commands;

namespace Otus.Modulo.CartasCorrecao.ViewModels
{
    public class CartaCorrecaoFichaAdicionarViewModel : FichaBaseAdicionar<CartaCorrecaoDto, CartaCorrecaoViewModel, ICartaCorrecaoModuleService>
    {
        public CartaCorrecaoFichaAdicionarViewModel(IWService service) : base(service) { }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            // If the value is not a MovimentacaoDto, `as` gives null, and that null goes to the
            // form unchanged. The cast of Formulario throws if the form is of another type.
            var movimentacao = navigationParameters["movimentacao"] as MovimentacaoDto;

            ((CartaCorrecaoFormulario)Formulario).SetarMovimentacao(movimentacao);
        }
    }
}
