/*
 * Saves changes to an existing production order from the edit form. Persistir builds an
 * OrdemProducaoDto from the form, may ask whether to create orders for produced raw materials,
 * calls AtualizarAsync and hands the result to any selection callback. OnParametroInformado
 * registers on the selected tab's view model an action that navigates to the raw-material cost
 * update view.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class OrdemProducaoFichaAtualizarViewModel : FichaBaseAtualizar<OrdemProducaoDto, OrdemProducaoViewModel, IOrdemProducaoModuleService>
    {
        public OrdemProducaoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }

        protected override async Task<OrdemProducaoDto> Persistir(IFormularioEntity formulario)
        {
            var dtoFormulario = formulario.ToDto<OrdemProducaoDto>();
            // The dialog is shown only when PossuiMateriaPrimaProduzida is true; with no produced
            // raw material the flag is set to false without a prompt.
            var gerarOrdemProducao = dtoFormulario.FichaTecnicaDto.PossuiMateriaPrimaProduzida && DialogoFactory.MostrarDialogoSimNao("Gerar ordem de produção para as matérias-primas que precisam ser produzidas?") == MessageBoxResult.Yes;
            dtoFormulario.GerarOrdemProducaoMateriaPrimaProduzida = gerarOrdemProducao;

            var x = await Service.Canal(service => service.AtualizarAsync(dtoFormulario));
            // The callback, when set, receives the service's returned DTO, which is also the
            // method's result.
            SelecaoNavigateParameterCallBack?.CallBack(x);
            return x;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            // A non-OrdemProducaoViewModel tab makes the as-cast null, so the navigation action is
            // simply not registered.
            var viewModel = ((Formulario)Formulario).ViewModelAbaSelecionada as OrdemProducaoViewModel;

            viewModel?.SetarAcaoNavegacao(x =>
            {
                var navegationParameters = new NavigationParameters();
                navegationParameters.Add("ProdutoServicoEmpresaDto", x);

                Navegar("AtualizacaoCustoMateriaPrimaFichaView", _ => { }, navegationParameters);
            });
        }

        private void ProcurarNavegar(ProdutoServicoEmpresaDto x)
        {
            var navegationParameters = new NavigationParameters();
            navegationParameters.Add("ProdutoServicoEmpresaDto", x);

            Navegar("AtualizacaoCustoMateriaPrimaFichaView", result => { }, navegationParameters);
        }
    }
}
