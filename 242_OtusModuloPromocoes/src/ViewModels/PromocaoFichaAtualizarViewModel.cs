/*
 * Edit screen for an existing promotion. After the base creates the form, it hands the injected
 * service to that form, so the items tab can run its price calculation.
 */
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Promocoes.ViewModels
{
    public class PromocaoFichaAtualizarViewModel : FichaBaseAtualizar<PromocaoDto, PromocaoViewModel, IPromocaoModuleService>
    {
        private readonly IWService _service;
        public PromocaoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
            _service = service;
        }

        protected override void CriarFormulario()
        {
            // Must run first: Formulario is read right after, and the cast expects a
            // PromocaoFormulario.
            base.CriarFormulario();
            ((PromocaoFormulario) Formulario).SetarServico(_service);
        }
    }
}
