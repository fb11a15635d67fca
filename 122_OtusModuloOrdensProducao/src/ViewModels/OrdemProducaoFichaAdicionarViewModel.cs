/*
 * Saves a new production order from the add form. Persistir turns the form into an
 * OrdemProducaoDto, may ask whether to also create orders for produced raw materials, sends it
 * through AdicionarAsync and passes the saved result to any selection callback.
 * OnParametroInformado gives the selected tab's view model an action that opens the raw-material
 * cost update view.
 */
using System.Runtime.CompilerServices;
using DevExpress.Mvvm;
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
    public class OrdemProducaoFichaAdicionarViewModel : FichaBaseAdicionar<OrdemProducaoDto, OrdemProducaoViewModel, IOrdemProducaoModuleService>
    {
        public OrdemProducaoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }

        protected override async Task<OrdemProducaoDto> Persistir(IFormularioEntity formulario)
        {
            var dtoFormulario = formulario.ToDto<OrdemProducaoDto>();
            // The && short-circuits, so the yes/no dialog appears only when the technical sheet
            // has a produced raw material; otherwise the flag is false without asking.
            var gerarOrdemProducao = dtoFormulario.FichaTecnicaDto.PossuiMateriaPrimaProduzida && DialogoFactory.MostrarDialogoSimNao("Gerar ordem de produção para as matérias-primas que precisam ser produzidas?") == MessageBoxResult.Yes;
            dtoFormulario.GerarOrdemProducaoMateriaPrimaProduzida = gerarOrdemProducao;

            var x = await Service.Canal(service => service.AdicionarAsync(dtoFormulario));
            // The DTO returned by the service, not the form's copy, goes to the callback and back
            // to the caller.
            SelecaoNavigateParameterCallBack?.CallBack(x);
            return x;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            // The hard cast throws if Formulario is another type, while the as-cast yields null
            // for any other tab view model, and then no action is set.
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
