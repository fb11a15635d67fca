/*
 * Drives the screen that adds a price table. It reads the TabelaPrecoViewModel passed in the
 * navigation parameters and builds a TabelaPrecoFormulario from that view model's DTO and the
 * service.
 */
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class TabelaPrecoFichaAdicionarViewModel : FichaBaseAdicionar<TabelaPrecoDto, TabelaPrecoViewModel,ITabelaPrecoModuleService>
    {
        private TabelaPrecoViewModel _tabelaPrecoViewModel;

        public TabelaPrecoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The parameter key is the type name. Any value that is absent or of another type
            // becomes null, and CriarFormulario would then throw when it reads its Dto.
            _tabelaPrecoViewModel = navigationParameters[typeof(TabelaPrecoViewModel).Name] as TabelaPrecoViewModel;
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
            => Formulario = new TabelaPrecoFormulario(_tabelaPrecoViewModel.Dto, Service);
    }
} 
