/*
 * Drives the add form for a delivery-control record. OnParametroInformado keeps an optional
 * movement from the navigation parameters. CriarFormulario then builds a form prefilled from that
 * movement, or falls back to the base form when there is none. After the base saves the record, a
 * movement-based add can offer a printed receipt. The receipt's layout depends on a configuration
 * flag and on the saved status.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.DadosSistema;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dlls.Utils.EnumData;
using MelriRa.Infrastructure.Crosscutting.Filters;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.ControlesEntrega.Reports;
using Otus.Infraestrutura.Models.Dto;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class ControleEntregaFichaAdicionarViewModel : FichaBaseAdicionar<ControleEntregaDto, ControleEntregaViewModel, IControleEntregaModuleService>
    {
        /// <summary>
        /// Null unless navigation supplied a MovimentacaoDto; both form creation and the print
        /// prompt check it.
        /// </summary>
        private MovimentacaoDto _movimentacaoDto;

        public ControleEntregaFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The as cast gives null when the value is not a MovimentacaoDto, and that is treated
            // as having no movement. It is stored before the base call so it is already set for
            // whatever the base does next.
            _movimentacaoDto = navigationParameters["MovimentacaoDto"] as MovimentacaoDto;

            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // With a movement, the form gets a new empty DTO plus the movement, which
            // ControleEntregaFormulario loads into the main tab.
            if (_movimentacaoDto.IsNotNull())
            {
                base.Titulo = "Inclusão: Controle de entrega";
                base.Formulario = new ControleEntregaFormulario(new ControleEntregaDto(), _movimentacaoDto);
            }
            else
            {
                base.CriarFormulario();
            }
        }

        /// <summary>
        /// The base call saves the record and returns the saved DTO, whose status chooses the
        /// receipt. The same DTO is returned whether or not anything is printed.
        /// </summary>
        protected override async Task<ControleEntregaDto> Persistir(IFormularioEntity formulario)
        {
            var controleEntregaDto = await base.Persistir(formulario);
            // The prompt appears only on the movement path; a plain add saves without asking to
            // print.
            if (_movimentacaoDto.IsNotNull() && DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o extrato do controle de entrega?") == MessageBoxResult.Yes)
            {
                Relatorio relatorio = null;

                // The flag chooses between the 40-column receipt layouts and the standard ones;
                // each branch then picks pending or completed by status code.
                if (ConfiguracaoDto.Saida.UsarImpresso40ColunasControleEntrega.Valor)
                {
                    if (controleEntregaDto.Situacao.Codigo == (int)ControleEntregaSituacaoEnum.Pendente)
                    {
                        relatorio = new ImpressoControleEntregaPendente40Colunas(controleEntregaDto);
                    }
                    if (controleEntregaDto.Situacao.Codigo == (int)ControleEntregaSituacaoEnum.Concluido)
                    {
                        relatorio = new ImpressoControleEntregaConcluido40Colunas(controleEntregaDto);
                    }

                    // When the status is neither Pendente nor Concluido, relatorio stays null and
                    // the null-conditional skips the preview.
                    relatorio?.Processar().ShowPreviewDialog();
                }
                else
                {
                    if (controleEntregaDto.Situacao.Codigo == (int)ControleEntregaSituacaoEnum.Pendente)
                    {
                        relatorio = new ImpressoControleEntregaPendente(controleEntregaDto);
                    }
                    if (controleEntregaDto.Situacao.Codigo == (int)ControleEntregaSituacaoEnum.Concluido)
                    {
                        relatorio = new ImpressoControleEntregaConcluido(controleEntregaDto);
                    }

                    relatorio?.Processar().ShowPreviewDialog();
                }
            }
            return controleEntregaDto;
        }
    }
}
