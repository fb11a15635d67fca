/*
 * Read-only window for state tax data from IMendes. On the first parameter notification it reads a
 * reference string and asks IIMendesModuleService for the matching SaneamentoGradeGrupoDto. It
 * waits on Result, so the calling thread blocks until the service answers. It then builds the
 * display form, and the close command only closes the view.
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
    public class ConsultarTributacaoEstadualIMendesFichaViewModel : FichaBase<SaneamentoGradeGrupoDto, ConsultarTributacaoEstadualIMendesViewModel>
    {
        public SaneamentoGradeGrupoDto Dto { get; set; }
        public ConsultarTributacaoEstadualIMendesFichaViewModel() : base("Visualizar tributação estadual IMendes")
        {
            FecharCommand = new DelegateCommand(Fechar);
        }
        private void Fechar()
        {
            FecharView();
        }
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Once Dto is loaded, later parameter notifications neither reload it nor rebuild the
            // form.
            if (!Dto.IsNull())
                return;

            // A value that is not a string reaches the service call as null.
            var tributacaoEstadualReferencia = navigationParameters["TributacaoEstadualReferencia"] as string;

            var service = DadosSistema.GetService();
            Dto = service.Canal<IIMendesModuleService, System.Threading.Tasks.Task<SaneamentoGradeGrupoDto>>(a => a.ObterTributacaoEstadualIMendes(tributacaoEstadualReferencia)).Result;

            if (Formulario == null)
                CriarFormulario();

            // Closing does not ask for confirmation.
            DisableConfirmOnClose();
        }
        protected override void CriarFormulario()
        {
            Formulario = new ConsultarTributacaoEstadualIMendesFormulario(Dto);
        }

        public ICommand FecharCommand { get; set; }
    }
}
