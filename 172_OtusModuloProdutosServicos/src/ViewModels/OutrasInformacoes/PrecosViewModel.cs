/*
 * Price-history tab for a product. When projected, it copies the sale and cost price histories
 * from the model into bindable properties, sorted by date ascending. It builds a printable report
 * from the same model on a background task. Tab and report titles are fixed text, except the
 * report subtitle, which comes from the product passed in separately.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes.Reports;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class PrecosViewModel : ViewModelBase<ProdutoServicoEmpresaOutrasInformacoesDto>, IViewModelInformacaoAba, IViewModelItemImprimirRelatorio
    {
        /// <summary>
        /// Product the tab belongs to; it is used only for the report subtitle text.
        /// </summary>
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public PrecosViewModel(ProdutoServicoEmpresaOutrasInformacoesDto dto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(dto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        public IEnumerable<PrecoHistoricoDto> HistoricoPrecosVenda
        {
            get { return GetProperty(() => HistoricoPrecosVenda); }
            set { SetProperty(() => HistoricoPrecosVenda, value); }
        }

        public IEnumerable<PrecoHistoricoDto> HistoricoPrecosCusto
        {
            get { return GetProperty(() => HistoricoPrecosCusto); }
            set { SetProperty(() => HistoricoPrecosCusto, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // ToList evaluates the sort once, so the bound view gets a fixed list rather than a
            // query that re-runs over the model each time it is enumerated.
            HistoricoPrecosVenda = Model.HistoricoPrecoVenda.OrderBy(x => x.Data).ToList();
            HistoricoPrecosCusto = Model.HistoricoPrecoCusto.OrderBy(x => x.Data).ToList();
        }

        public string Titulo
        {
            get { return "Preços"; }
        }

        public string SubTitulo
        {
            get { return "Histórico dos preços"; }
        }

        public string NomeProperty
        {
            get { return "PrecosChartControl"; }
        }

        public string TituloRelatorio
        {
            get { return SubTitulo; }
        }

        public string SubTituloRelatorio
        {
            get { return _produtoServicoEmpresaDto.ToText; }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The report is built on a thread-pool task through StartNew, so building it does not
            // run on the caller's thread. The awaiting caller resumes with the finished report.
            XtraReport relatorio = await Task.Factory.StartNew(() => Precos.Criar().ComDto(Model).Build());
            return relatorio;
        }

        public bool Retrato
        {
            get { return true; }
        }
    }
}
