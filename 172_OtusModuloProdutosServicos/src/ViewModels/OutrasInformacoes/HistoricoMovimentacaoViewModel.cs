/*
 * Supplies the captions for a movement-history tab and the title and subtitle of its grid
 * printout, while the search, the date range and Model come from the inherited base class.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class HistoricoMovimentacaoViewModel : PesquisaHistoricoMovimentacaoViewModel, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        public HistoricoMovimentacaoViewModel(ProdutoServicoEmpresaDto dto, IWService service) : base(dto, service)
        {
        }

        public string Titulo => "Movimentações";
        public string SubTitulo => "Histórico de lançamentos";
        public string TagProperty => "HistoricoMovimentacaoGridControl";
        public string TituloRelatorio => string.Format("Histórico das movimentações - {0}", Model.ToText);

        /// <summary>
        /// Both dates print as day/month/year, joined by a spaced dash, so the printout shows the
        /// range that was searched.
        /// </summary>
        public string SubTituloRelatorio => string.Format("Data inicial: {0:dd/MM/yyyy}  -  Data final: {1:dd/MM/yyyy}", DataInicial, DataFinal);
        public bool Retrato => false;
    }
}
