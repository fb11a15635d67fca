/*
 * Prints a fuel-movement book for one month. ImprimirCommand runs only while the form is valid: it
 * reads the form's DTO, fetches that month's folhas from the service, fills in the totals the
 * terms need and previews a report of the chosen parts. Any failure, including finding no folhas,
 * is shown through HelperException and does not leave the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.LivrosMovimentacaoCombustivel.Reports;
using Prism.Regions;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class ImprimirLivroMovimentacaoCombustivelFichaViewModel : FichaBase<ImprimirLivroMovimentacaoCombustivel, ImprimirLivroMovimentacaoCombustivelViewModel>
    {
        private readonly IWService _service;

        public ImprimirLivroMovimentacaoCombustivelFichaViewModel(IWService service)
            : base("Impressão: ")
        {
            _service = service;
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimir);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Turns off the confirm-on-close prompt before the base class handles the navigation
            // parameters.
            DisableConfirmOnClose();
            base.OnParametroInformado(sender, navigationParameters);
        }

        private bool PodeImprimir()
        {
            // False while there is no form.
            return Formulario?.Valido ?? false;
        }

        private async Task Imprimir()
        {
            var dto = (Formulario as FormularioEditavel<ImprimirLivroMovimentacaoCombustivel>).ToDto<ImprimirLivroMovimentacaoCombustivel>();

            try
            {
                var folhasServico = await _service.Canal<ILivroMovimentacaoCombustivelModuleService, Task<IEnumerable<FolhaDto>>>(
                    service => service.ObterFolhas(dto.Data, dto.ProdutoServicoEmpresaReferencia));

                var folhas = folhasServico.ToListEmptyWhenNull().OrderBy(x => x.Numero);

                // Stops when the month has no folhas; the catch below shows this message, so First
                // and Last further down always find an item.
                if (!folhas.Any())
                    throw new Exception(string.Format("Nenhuma folha encontrada no mês de {0:MMMM} de {1:yyyy}", dto.Data, dto.Data));

                // Counts each fuel's capacity once: 20 folhas of a fuel at 15000 and 20 of another
                // at 10000 give 25000, not a sum over all the folhas.
                dto.CapacidadeNominal = folhas
                        .GroupBy(x => x.CombustivelReferencia)
                        .Sum(x => x.FirstOrDefault()?.CapacidadeNominal ?? 0);

                // Two more than the folhas found, so 30 folhas give 32.
                dto.NumeroFolhas = folhas.Count() + 2;
                // The folhas are ordered by Numero, so these are the lowest and highest numbers.
                dto.NumeroFolhaInicial = folhas.FirstOrDefault().Numero;
                dto.NumeroFolhaFinal = folhas.LastOrDefault().Numero;
                dto.Combustiveis = string.Join("; ", folhas
                    .Select(item => item.DescricaoCombustivel)
                    .Distinct());

                // An empty report to which the pages of the opening term, the folhas and the
                // closing term are appended in that order, for whichever parts are selected.
                var xtraReport = new XtraReport();
                xtraReport.CreateDocument();

                if (dto.ImprimirAbertura)
                    xtraReport.Pages.AddRange(new RelatorioTermoAberturaLmc(dto).Pages);

                if (dto.ImprimirFolhas)
                    xtraReport.Pages.AddRange(new RelatorioFolhaLmc(folhas).Pages);

                if (dto.ImprimirFechamento)
                    xtraReport.Pages.AddRange(new RelatorioTermoFechamentoLmc(dto).Pages);

                xtraReport.ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public ICommand ImprimirCommand { get; set; }
    }
}
