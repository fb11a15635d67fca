/*
 * Loads the contracts of a person within the base class date range through the
 * person-other-information service and presents them as a printable grid tab. The base class holds
 * Model, Service and the date range. This class only supplies the query, the tab and report
 * titles, and the name of the grid control in TagProperty.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using IWService = MelriRa.Infrastructure.Crosscutting.Interfaces.IWService;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class ContratosViewModel : OutrasInformacoesViewModelBase<GestaoContratoDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        #region Construtores

        public ContratosViewModel(PessoaDto dto, IWService service)
            : base(dto, service)
        {
        }

        #endregion

        #region Métodos

        protected override Task<IEnumerable<GestaoContratoDto>> ExecutarPesquisa()
        {
            return Service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaOutrasInformacoesModuleService, Task<IEnumerable<GestaoContratoDto>>>(service =>
            {
                // Argument order here is person Id first, then the start and end dates.
                return service.ObterContratosPorPessoa(Model.Id, DataInicial, DataFinal);
            });
        }

        #endregion

        #region Propriedades

        public string Titulo { get { return "Contratos"; } }

        public string SubTitulo { get { return "Registros de contratos"; } }

        public string TagProperty { get { return "HistoricoContratosGridControl"; } }

        /// <summary>
        /// Combines the subtitle with the person's display text, giving "Registros de contratos - "
        /// followed by Model.ToText.
        /// </summary>
        public string TituloRelatorio { get { return $"{SubTitulo} - {Model.ToText}"; } }

        /// <summary>
        /// False, so the printed grid uses landscape layout.
        /// </summary>
        public bool Retrato { get { return false; } }

        #endregion
    }
}
