/*
 * View model for adding a quotation, built on the shared add-form base with the quotation service.
 * Before the base reads navigation parameters, a passed CotacaoDto is wrapped in a
 * CotacaoViewModel. The form the base builds is then rebuilt around the same Dto. After saving,
 * the record is reloaded.
 */
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Cotacoes.ViewModels.Itens;
using Prism.Regions;
using System.Threading.Tasks;

namespace Otus.Modulo.Cotacoes.ViewModels
{
    public class CotacaoFichaAdicionarViewModel : FichaBaseAdicionar<CotacaoDto, CotacaoViewModel, ICotacaoModuleService>
    {
        private readonly NavegacaoGradeItem _navegacaoGrade;
        public CotacaoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
            _navegacaoGrade = new NavegacaoGradeItem(this);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var pessoaDto = navigationParameters["CotacaoDto"] as CotacaoDto;
            // A CotacaoViewModel the caller already supplied is kept, so the Dto is only wrapped
            // when none was passed.
            if (pessoaDto != null && navigationParameters[typeof(CotacaoViewModel).Name] == null)
            {
                navigationParameters.Add(typeof(CotacaoViewModel).Name, new CotacaoViewModel(pessoaDto));
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            base.CriarFormulario();
            var formularioAnterior = Formulario as CotacaoFormulario;
            // If the base built another kind of form, that form is kept as it is.
            if (formularioAnterior == null)
                return;

            // Only the grid-navigation callback is passed; the other four callbacks stay null.
            Formulario = new CotacaoFormulario(formularioAnterior.Dto, null, null, null, null, _navegacaoGrade.Abrir);
        }
        protected override async Task Gravar()
        {
            await base.Gravar();
            // The saved quotation is fetched again by its id, replacing DtoAtualizado.
            DtoAtualizado = await ExecuteAsync(s => s.AbrirAsync(DtoAtualizado.Id, string.Empty));
        }
    }
}
