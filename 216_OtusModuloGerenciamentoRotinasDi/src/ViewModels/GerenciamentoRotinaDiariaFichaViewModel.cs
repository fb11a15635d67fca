/*
 * Sets up the daily-routine management record screen and, each time a navigation parameter
 * arrives, maximizes its resolution and either creates the form or reloads the form's financial
 * and movement data, plus scheduling data for administrators. The handler is attached in the
 * constructor and detached in Dispose.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels
{
    public class GerenciamentoRotinaDiariaFichaViewModel : FichaBase<CodigoDescricaoDto, FinanceiroViewModel>
    {
        public GerenciamentoRotinaDiariaFichaViewModel() : base("Gerenciamento de rotina diária (GRD)")
        {
            ParametroInformado += OnParametroInformadoResolucao;
        }

        private void OnParametroInformadoResolucao(object sender, NavigationParameters navigationParameters)
        {
            Resolucao?.To<ResolucaoBase>()?.Maximizar();

            var formulario = Formulario as GerenciamentoRotinaDiariaFormulario;
            // When no form of this type is held yet, one is created and none of the reload calls
            // run; later parameters reuse that form and refresh it.
            if (formulario.IsNull())
            {
                Formulario = new GerenciamentoRotinaDiariaFormulario();
            }
            else
            {
                formulario.ObterFinanceiro();
                formulario.ObterMovimentacao();
                if (DadosSistema.IsAdministrador)
                {
                    formulario.ObterAgendamentos();
                }
            }
        }

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformadoResolucao;
            base.Dispose();
        }
    }
}
