/*
 * Builds a month-by-month sales summary for one product over the chosen date range and turns it
 * into a printable report. Pesquisar, run through the inherited search command, asks the server
 * for sales in the range, collapses the rows to one per MesAno and stores them in Itens.
 * ObterRelatorio then builds the report from whatever Itens holds at that moment, so it reflects
 * the most recent search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Shared;
using MelriRa.Infrastructure.Crosscutting.Shared.Contracts;
using MongoDB.Bson;
using MoreLinq;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes.Reports;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class MovimentacaoMensalViewModel : PesquisaViewModel<VendasPorProdutoMensalDto>, IViewModelInformacaoAba, IViewModelItemImprimirRelatorio
    {
        public MovimentacaoMensalViewModel(ProdutoServicoEmpresaDto dto, IWService service) : base(dto, service)
        {
        }

        public string Titulo => "Vendas por mês";
        public string SubTitulo => "Quantidade e valor mensal";
        public string TituloRelatorio => string.Format("Vendas por mês - {0}", Model.ToText);
        public string SubTituloRelatorio => string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataInicial, DataFinal);
        public bool Retrato => false;

        protected override async void Pesquisar()
        {
            // The list holds only this product's id, and the end date goes through ToFinalDia
            // before the call.
            var itens = await Service.Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<VendasPorProdutoMensalDto>>>(s => s.ObterVendasPorProdutoMensal(DataInicial, DataFinal.ToFinalDia(), new List<string> { Model.ProdutoServico.Id }));
            Itens = itens
                .GroupBy(x => x.MesAno)
                .Select(i =>
                {
                    // A group always has at least one row, so this is never null; that first row
                    // is reused as the month's row and its totals are overwritten with the group
                    // sums, e.g. rows of 3 and 5 units in one month become one row of 8.
                    var item = i.FirstOrDefault();
                    item.TotalVenda = i.Sum(x => x.TotalVenda);
                    item.Quantidade = i.Sum(x => x.Quantidade);
                    return item;
                })
                .ToList();
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // The report is built on a task from the current Itens and returned when that task
            // completes.
            return await Task.Factory.StartNew(() => MovimentacaoMensal.Criar().ComDto(Itens).Build());
        }
    }
}
