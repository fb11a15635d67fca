/*
 * Person "other information" ficha view model that builds a PessoasOutrasInformacoesFormulario and
 * gives it callbacks that navigate to the quit, agenda and object views. When navigation
 * parameters arrive, it refreshes the selected agenda or objects tab if a matching DTO came back.
 * If a reference arrives before any ViewModel exists, it loads the model synchronously by that
 * reference; otherwise the base class handles the parameters. Any quitted parcels are then passed
 * on to the form.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Modularity;
using Prism.Regions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class PessoasOutrasInformacoesFichaViewModel : OutrasInformacoesFichaBase<PessoaOutrasInformacoesDto, PessoasOutrasInformacoesViewModel, PessoasOutrasInformacoesFormulario>
    {
        private readonly IWService _service;
        private readonly ISessao _sessao;
        private readonly IModuleManager _moduleManager;

        public PessoasOutrasInformacoesFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService, ISessao sessao, IModuleManager moduleManager) : base(service, impressaoRelatorioService)
        {
            _service = service;
            _sessao = sessao;
            _moduleManager = moduleManager;
        }

        /// <summary>
        /// Has the same shape as the navegarFichaQuitar callback of PesquisaParcelasViewModel; the
        /// parcels go to the target view under the key "Parcelas".
        /// </summary>
        private void NavegarFichaQuitar(string viewQuitar, IEnumerable<PagamentoRecebimentoDto> parcelas)
        {
            Navegar(viewQuitar
                , navigationResult =>
                {

                }
                , new NavigationParameters()
                {
                    { "Parcelas", parcelas }
                });
        }

        private void NavegarAgenda(MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto pessoa)
        {
            // The module is loaded first so that its view can be found when Navegar runs.
            _moduleManager.LoadModule("AgendamentoModulo");

            Navegar("AgendamentoFichaAdicionarView"
                , navigationResult =>
                {

                }
                , new NavigationParameters()
                {
                    { "PessoaDto", pessoa }
                });
        }

        private void NavegarObjeto(MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto pessoa)
        {
            _moduleManager.LoadModule("ObjetoModulo");

            Navegar("ObjetoFichaAdicionarView"
                , navigationResult =>
                {

                }
                , new NavigationParameters()
                {
                    { "PessoaDto", pessoa }
                });
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A returning AgendamentoDto means an appointment was saved, so the agenda tab
            // searches again if it is the selected tab.
            if (navigationParameters["AgendamentoDto"] is AgendamentoDto)
            {
                ((Formulario as PessoasOutrasInformacoesFormulario)?.ViewModelAbaSelecionada as AgendamentosViewModel)?.PesquisarCommand.Execute(null);
            }

            if (navigationParameters["ObjetoDto"] is ObjetoDto)
            {
                ((Formulario as PessoasOutrasInformacoesFormulario)?.ViewModelAbaSelecionada as ObjetosViewModel)?.ObterObjetos();
            }

            var referencia = navigationParameters["PessoasOutrasInformacoesReferencia"] as string;
            // Loads by reference only the first time; once ViewModel exists, parameters go to the
            // base implementation instead.
            if (referencia.IsNotNull() && ViewModel.IsNull())
            {
                // .Result blocks the calling thread until the service returns the model.
                var model = _service.Canal<IPessoaOutrasInformacoesModuleService, Task<PessoaOutrasInformacoesDto>>(x =>
                {
                    return x.ObterOutrasInformacoes(referencia);
                }).Result; 

                ViewModel = new PessoasOutrasInformacoesViewModel(model, model.Pessoa);
                CriarFormulario();
            }
            else
            {
                base.OnParametroInformado(sender, navigationParameters);
            }

            // The "as" cast yields null when the key holds no parcel list, and that null is still
            // passed to the form.
            var parcelasPagas = navigationParameters["ParcelasQuitadas"] as IEnumerable<PagamentoRecebimentoDto>;
            Formulario.To<PessoasOutrasInformacoesFormulario>()?.OnParcelasQuitadas(parcelasPagas);

            DisableConfirmOnClose();
        }

        /// <summary>
        /// The form receives this view model's navigation callbacks and the session, so the form
        /// can navigate without holding Prism services itself.
        /// </summary>
        protected override void CriarFormulario() => Formulario = new PessoasOutrasInformacoesFormulario(ViewModel, Service, NavegarFichaQuitar, NavegarAgenda, NavegarObjeto, _sessao, this);
    }
}
