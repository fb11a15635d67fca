/*
 * Tab listing the services a technician has provided between two dates. ExecutarPesquisa overrides
 * the base class query hook and calls the module service through Service.Canal. The other
 * properties supply titles, the grid tag and the orientation flag for grid printing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class ServicosTecnicoViewModel : OutrasInformacoesViewModelBase<HistoricoAcumuladoProdutoServicoDto>, IViewModelImprimirGrid
    {
        public ServicosTecnicoViewModel(PessoaDto dto, IWService service)
            : base(dto, service)
        {
        }

        protected override Task<IEnumerable<HistoricoAcumuladoProdutoServicoDto>> ExecutarPesquisa()
        {
            // Queries by the technician's Model.Id and the base class's DataInicial/DataFinal
            // range. It returns the channel's Task directly, without awaiting it.
            return Service.Canal<IPessoaOutrasInformacoesModuleService, Task<IEnumerable<HistoricoAcumuladoProdutoServicoDto>>>(service => service.ObterHistoricosServicosTecnico(Model.Id, DataInicial, DataFinal));
        }

        public string Titulo
        {
            get { return "Serviços Técnico"; }
        }

        public string SubTitulo
        {
            get { return "Histórico de serviços prestados"; }
        }

        public string TagProperty
        {
            // Grid tag for this tab, distinct from the one used by the seller products tab.
            get { return "HistoricoServicosGridControl"; }
        }

        public string TituloRelatorio
        {
            // When Model.ToText is "X", the report title is "Histórico dos serviços prestados -
            // X".
            get { return string.Format("Histórico dos serviços prestados - {0}", Model.ToText); }
        }

        public bool Retrato
        {
            // Always false for this grid.
            get { return false; }
        }
    }
}
