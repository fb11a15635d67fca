/*
 * Fetches the DAV OS history of one object for a date range and shows it as an information tab
 * with a printable grid. Pesquisar is run by the PesquisarCommand that the base class builds. It
 * opens a channel through Service to IObjetoModuleService, passes Model with DataInicial and
 * DataFinal, and assigns the sorted result to Itens. The remaining members return fixed texts for
 * the tab, the grid tag and the report.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Objetos.ViewModels.OutrasInformacoes
{
    public class DavOsViewModel : PesquisaViewModel<HistoricoDavOsObjetoDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        public DavOsViewModel(ObjetoDto dto, IWService service)
            : base(dto, service)
        {
        }

        protected override void Pesquisar()
        {
            Service.Canal<IObjetoModuleService, IEnumerable<HistoricoDavOsObjetoDto>>(
                service => Itens = OrdenarItens(service.ObterHistoricosDavOsObjeto(Model, DataInicial, DataFinal)));
        }

        /// <summary>
        /// Sorts ascending by Numero, so numbers 7, 3, 5 come back as 3, 5, 7. ProdutoViewModel and
        /// ServicoViewModel sort on the same key.
        /// </summary>
        protected IEnumerable<HistoricoDavOsObjetoDto> OrdenarItens(IEnumerable<HistoricoDavOsObjetoDto> itens)
        {
            return itens.OrderBy(x => x.Numero).ToListEmptyWhenNull();
        }

        public string Titulo
        {
            get { return "DAV OS"; }
        }

        public string SubTitulo
        {
            get { return "Ordens de serviços"; }
        }

        public string TagProperty
        {
            get { return "DavOsGridControl"; }
        }

        public string TituloRelatorio
        {
            // Model.ToText fills the {0} slot, so the report title ends with the object's own
            // text.
            get { return string.Format("Histórico das ordens de serviço do objeto: {0}", Model.ToText); }
        }

        public string SubTituloRelatorio
        {
            get { return string.Empty; }
        }

        public bool Retrato
        {
            get { return false; }
        }
    }
}
