/*
 * Tab listing a seller's accumulated product history between two dates. ExecutarPesquisa overrides
 * the base class query hook and calls the module service through Service.Canal. The remaining
 * properties supply titles, the grid tag and the orientation flag used by the grid printing
 * interface.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class ProdutosVendedorViewModel : OutrasInformacoesViewModelBase<HistoricoAcumuladoProdutoDto>, IViewModelImprimirGrid
    {
        public ProdutosVendedorViewModel(PessoaDto dto, IWService service)
            : base(dto, service)
        {
        }

        protected override Task<IEnumerable<HistoricoAcumuladoProdutoDto>> ExecutarPesquisa()
        {
            // Queries by the person's Model.Id and the base class's DataInicial/DataFinal range.
            // It returns the channel's Task without awaiting it.
            return Service.Canal<IPessoaOutrasInformacoesModuleService, Task<IEnumerable<HistoricoAcumuladoProdutoDto>>>(service => service.ObterHistoricosProdutosVendedor(Model.Id, DataInicial, DataFinal));
        }

        public string Titulo
        {
            get { return "Produtos Vendedor"; }
        }

        public string SubTitulo
        {
            get { return "Histórico de produtos vendidos"; }
        }

        public string TagProperty
        {
            get { return "HistoricoProdutosGridControl"; }
        }

        public string TituloRelatorio
        {
            // When Model.ToText is "X", the report title is "Histórico dos produtos vendidos - X".
            get { return string.Format("Histórico dos produtos vendidos - {0}", Model.ToText); }
        }

        public bool Retrato
        {
            // Always false for this grid.
            get { return false; }
        }
    }
}
