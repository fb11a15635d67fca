/*
 * Read-only window for federal tax data from IMendes. On the first parameter notification it takes
 * the federal reference string and loads the SaneamentoGradeGrupoDto through
 * IIMendesModuleService. Because it waits on Result, the calling thread blocks during the request.
 * It then creates the display form, and Fechar just closes the view.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarTributacaoFederalIMendesFichaViewModel : FichaBase<SaneamentoGradeGrupoDto, ConsultarTributacaoFederalIMendesViewModel>
    {
        public SaneamentoGradeGrupoDto Dto { get; set; }
        public ConsultarTributacaoFederalIMendesFichaViewModel() : base("Visualizar tributação federal IMendes")
        {
            FecharCommand = new DelegateCommand(Fechar);
        }
        private void Fechar()
        {
            FecharView();
        }
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Only the first notification loads data, and later ones return at once.
            if (!Dto.IsNull())
                return;

            // A value that is not a string is passed on to the service as null.
            var tributacaoFederalReferencia = navigationParameters["TributacaoFederalReferencia"] as string;

            var service = DadosSistema.GetService();
            Dto = service.Canal<IIMendesModuleService, System.Threading.Tasks.Task<SaneamentoGradeGrupoDto>>(a => a.ObterTributacaoFederalIMendes(tributacaoFederalReferencia)).Result;

            if (Formulario == null)
                CriarFormulario();

            // Closing skips the confirmation prompt.
            DisableConfirmOnClose();
        }
        protected override void CriarFormulario()
        {
            Formulario = new ConsultarTributacaoFederalIMendesFormulario(Dto);
        }

        public ICommand FecharCommand { get; set; }
    }
}
