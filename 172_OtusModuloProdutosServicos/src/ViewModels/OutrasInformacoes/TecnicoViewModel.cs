/*
 * Technicians tab. It reuses the movement-history search and overrides OrdenarItens to keep only
 * movements with a technician name, dropping those where NomeTecnico is null, empty or whitespace.
 * Report titles combine the service text with the searched date range, and the report is laid out
 * with Retrato false.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class TecnicoViewModel : PesquisaHistoricoMovimentacaoViewModel, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        public TecnicoViewModel(ProdutoServicoEmpresaDto dto, IWService service) 
            : base(dto, service)
        {
        }

        protected override IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> OrdenarItens(IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> itens)
        {
            // Filtering here means Itens never holds movements without a technician.
            // ToListEmptyWhenNull evaluates the filter once into a list.
            return itens.Where(x => !string.IsNullOrWhiteSpace(x.NomeTecnico)).ToListEmptyWhenNull();
        }

        public string Titulo
        {
            get { return "Técnicos"; }
        }

        public string SubTitulo
        {
            get { return "Histórico por técnicos"; }
        }

        public string TagProperty { get { return "TecnicoGridControl"; } }

        public string TituloRelatorio
        {
            get { return string.Format("Histórico dos técnicos - Serviço: {0}", Model.ToText); }
        }

        public string SubTituloRelatorio
        {
            // Both bounds print as day/month/year, taken from the same DataInicial and DataFinal
            // that Pesquisar used.
            get { return string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataInicial, DataFinal); }
        }

        public bool Retrato { get { return false; } }
    }

}
