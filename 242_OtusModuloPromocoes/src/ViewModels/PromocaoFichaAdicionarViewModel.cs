/*
 * Creation screen for promotions; after the base builds the form, this class hands the promotion
 * service to that form.
 */
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoFichaAdicionarViewModel : FichaBaseAdicionar<PromocaoDto, PromocaoViewModel, IPromocaoModuleService>
    {
        public PromocaoFichaAdicionarViewModel(IWService service):base(service)
        {
        }

        protected override void CriarFormulario()
        {
            base.CriarFormulario();
            // The base call must run first so that Formulario is set, and the cast throws if the
            // form is not a PromocaoFormulario.
            var formulario = (PromocaoFormulario)Formulario;
            formulario.SetarServico(Service);
        }
    }
}
