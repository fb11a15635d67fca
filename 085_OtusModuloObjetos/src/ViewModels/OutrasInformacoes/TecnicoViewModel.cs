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
    /// <summary>
    /// Fetches the history of technicians for one object within the inherited date range and shows
    /// it as a printable information tab. Pesquisar opens a channel to IObjetoModuleService through
    /// Service and calls ObterHistoricosTecnicoObjeto with Model, DataInicial and DataFinal. It
    /// stores the sorted list in Itens. Unlike the other tabs, its item type is
    /// HistoricoTecnicoObjetoDto, and it sorts by name rather than by number.
    /// </summary>
    public class TecnicoViewModel:PesquisaViewModel<HistoricoTecnicoObjetoDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        public TecnicoViewModel(ObjetoDto dto, IWService service)            
            : base(dto,service)                        
        {
        }

        protected override void Pesquisar()
        {
            Service.Canal<IObjetoModuleService, IEnumerable<HistoricoTecnicoObjetoDto>>(
                service => Itens = OrdenarItens(service.ObterHistoricosTecnicoObjeto(Model, DataInicial, DataFinal)));
        }

        protected IEnumerable<HistoricoTecnicoObjetoDto> OrdenarItens(IEnumerable<HistoricoTecnicoObjetoDto> itens)
        {
            // Sorts by NomeTecnico with the default string comparer, so "Bruno" and "Ana" come
            // back as "Ana", "Bruno".
            return itens.OrderBy(x => x.NomeTecnico).ToListEmptyWhenNull();
        }

        public string Titulo
        {
            get { return "Técnicos"; }
        }

        public string SubTitulo
        {
            get { return "Técnicos"; }
        }

        public string TagProperty
        {
            get { return "TecnicoGridControl"; }
        }

        public string TituloRelatorio
        {
            // Model.ToText fills the {0} slot, so the report title ends with the object's text.
            get { return string.Format("Histórico dos técnicos que trabalharam no objeto: {0}", Model.ToText); }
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
