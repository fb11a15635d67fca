/*
 * Saves a new delivery registration for a delivery control. Persistir takes the
 * RegistroEntregaViewModel from the form's registration tab, builds its RegistroEntregaDto and
 * sends it through the WCF module service. It then offers to print a receipt, hands the returned
 * control to any waiting selection callback, and returns the control as a task. The service call
 * and the dialog both run before the task is created, so the task only hands back a result that is
 * already complete.
 */
using Microsoft.Practices.Unity;
using MelriRa.Application.Main.Dto.Palavras;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Base;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Documento;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Dto;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.ControlesEntrega.Reports;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class RegistroEntregaFichaViewModel : FichaBasePersistir<ControleEntregaDto, RegistroEntregaViewModel>
    {
        private readonly IWService _service;

        public RegistroEntregaFichaViewModel(IWService service) : base("Inclusão: Registro de entrega")
        {
            _service = service;
        }

        protected override Task<ControleEntregaDto> Persistir(IFormularioEntity formulario)
        {
            // Relies on the tab that RegistroEntregaFormulario creates. A tab whose ViewModel is
            // not a RegistroEntregaViewModel leaves registroViewModel null.
            var registroViewModel = ((RegistroEntregaFormulario)formulario).Abas.FirstOrDefault(x => x is RegistroEntregaAbaViewModel).ViewModel as RegistroEntregaViewModel;
            var registroEntrega = registroViewModel?.ObterDto();
            
            var controleEntrega = _service.Canal<IControleEntregaModuleService, ControleEntregaDto>(service => service.AdicionarRegistroEntrega(registroEntrega));
            // Prints from the registration DTO that was sent, after the service call has returned.
            ImprimirComprovanteEntrega(registroEntrega);

            var callBack = SelecaoNavigateParameterCallBack;
            callBack?.CallBack(controleEntrega);

            return Task.Factory.StartNew(() => controleEntrega);
        }
        private static void ImprimirComprovanteEntrega(RegistroEntregaDto registroEntrega)
        {
            var msgImpressao = "Registro de entrega adicionado! Deseja imprimir o comprovante de entrega?";
            var deveImprimir = DialogoFactory.MostrarDialogoSimNao(msgImpressao);
            if (deveImprimir != MessageBoxResult.Yes) return;

            // A configuration flag picks the 40-column receipt layout over the standard one.
            // Either report is processed and then shown in a modal preview.
            if (ConfiguracaoDto.Saida.UsarImpresso40ColunasControleEntrega.Valor)
                new ComprovanteEntrega40Colunas(registroEntrega).Processar().ShowPreviewDialog();
            else
                new ComprovanteEntrega(registroEntrega).Processar().ShowPreviewDialog();
        }
    }
}
