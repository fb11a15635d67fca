/*
 * Backs the history tab. Historicos starts null and is filled by
 * PessoaFichaConsultarServicoCreditoViewModel after it loads the person's past queries.
 * VisualizarCommand opens a chosen entry's stored HTML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using AccessHelper = MelriRa.Infrastructure.Crosscutting.Helper.AccessHelper;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class HistoricoConsultaServicoCreditoViewModel : ViewModelDtoBase<PessoaDto>
    {
        public HistoricoConsultaServicoCreditoViewModel()
        {
            VisualizarCommand = new DelegateCommand<ConsultaServicoCreditoDto>(Visualizar, PodeVisualizar);
        }

        private void Visualizar(ConsultaServicoCreditoDto dto)
        {
            // Writes the HTML to a temporary path with an .htm extension and starts it, so the
            // associated program shows the saved report.
            var tempFile = Path.GetTempFileName().Replace(".tmp", ".htm");
            File.WriteAllText(tempFile, dto.RetornoConsultaHtml);
            System.Diagnostics.Process.Start(tempFile);
        }

        private bool PodeVisualizar(ConsultaServicoCreditoDto dto)
        {
            // Unlike the query tab, enablement depends on the entry passed as the parameter, so
            // each history row can be viewed on its own.
            return dto.RetornoConsultaHtml.IsNotNull();
        }

        public IEnumerable<ConsultaServicoCreditoDto> Historicos
        {
            get { return GetProperty(() => Historicos); }
            set { SetProperty(() => Historicos, value); }
        }

        public override bool Valido
        {
            get { return true; }
        }

        public override void ProjectedAsViewModel()
        {
        }

        public ICommand VisualizarCommand { get; set; }
    }
}
