/*
 * Lists the open lodgings of a person within the base class date range as a printable landscape
 * grid. The base class supplies Model, Service and the date range. This class supplies the lodging
 * query, the titles and the grid tag.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using System.Threading.Tasks;
using IWService = MelriRa.Infrastructure.Crosscutting.Interfaces.IWService;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class HospedagensViewModel : OutrasInformacoesViewModelBase<HospedagemRelatorioDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        #region Construtores

        public HospedagensViewModel(PessoaDto dto, IWService service)
            : base(dto, service)
        {
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Awaits the lodging service and passes its result through unchanged.
        /// </summary>
        protected override async Task<System.Collections.Generic.IEnumerable<HospedagemRelatorioDto>> ExecutarPesquisa()
        {
            var resultado = await Service.Canal<IHospedagemModuleService, Task<System.Collections.Generic.IEnumerable<HospedagemRelatorioDto>>>(service =>
            {
                // The third argument is the fixed value 99, passed to the service as is; the
                // person is identified by Model.Id.
                return service.ObterHospedagensEmAbertoPorPessoa(DataInicial, DataFinal, 99, Model.Id);
            });

            return resultado;
        }

        #endregion

        #region Propriedades

        public string Titulo { get { return "Hospedagens"; } }

        public string SubTitulo { get { return "Registros de hospedagens"; } }

        public string TagProperty { get { return "HospedagensGridControl"; } }

        /// <summary>
        /// Combines the subtitle with the person's display text, giving "Registros de hospedagens -
        /// " followed by Model.ToText.
        /// </summary>
        public string TituloRelatorio { get { return $"{SubTitulo} - {Model.ToText}"; } }

        public bool Retrato { get { return false; } }

        #endregion
    }
}
