/*
 * Builds the credit-service form for a person. It creates the query view model from the form's Dto
 * and an empty history view model, then projects them as two tabs in that order. Both are exposed
 * so PessoaFichaConsultarServicoCreditoViewModel can read the query inputs, store the result and
 * fill the history.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using AccessHelper = MelriRa.Infrastructure.Crosscutting.Helper.AccessHelper;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class ConsultaServicoCreditoFormulario : FormularioEntity<PessoaDto>
    {
        public ConsultaServicoCreditoFormulario(PessoaDto dto) : base(dto)
        {
            ViewModel = new ConsultaServicoCreditoViewModel(Dto);
            ViewModelHistorico = new HistoricoConsultaServicoCreditoViewModel();

            AdicionarProjetarAbas(
                new ConsultaServicoCreditoAbaViewModel(ViewModel),
                new HistoricoConsultaServicoCreditoAbaViewModel(ViewModelHistorico));

            // Without the Executar right on ConsultaServicoCredito, the form opens on the last
            // tab; that is the history tab, since the query tab is added first.
            if (!DadosSistema.VerificarPermissao<ConsultaServicoCredito, Executar>())
            {
                PosicionarNaUltimaAba();
            }
        }

        public ConsultaServicoCreditoViewModel ViewModel { get; set; }

        public HistoricoConsultaServicoCreditoViewModel ViewModelHistorico { get; set; }
    }
}
