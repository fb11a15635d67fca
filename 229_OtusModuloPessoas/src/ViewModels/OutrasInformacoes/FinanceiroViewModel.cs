/*
 * Shows a person's financial summary from the other-information DTO and builds a portrait report
 * from it. ProjectedAsViewModel must run before ObterRelatorio, because it sets
 * LimiteCreditoInformado, which is then passed to the report builder.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Threading.Tasks;

namespace Otus.Modulo.Pessoas.ViewModels.OutrasInformacoes
{
    public class FinanceiroViewModel : ViewModelBase<PessoaOutrasInformacoesDto>, IViewModelInformacaoAba, IViewModelItemImprimirRelatorio
    {
        #region Atributos

        private readonly PessoaDto _pessoaDto;

        #endregion

        #region Construtores

        public FinanceiroViewModel(PessoaOutrasInformacoesDto dto, PessoaDto pessoaDto)
            : base(dto)
        {
            _pessoaDto = pessoaDto;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// True only when the credit limit is strictly above zero; it is a plain auto-property, so
        /// its change notification is raised manually.
        /// </summary>
        public bool LimiteCreditoInformado { get; set; }

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            // For example, LimiteCredito 0.00 gives false and 150.00 gives true; a negative limit
            // also gives false.
            LimiteCreditoInformado = Model.LimiteCredito > 0.0m;
            RaisePropertyChanged(() => LimiteCreditoInformado);
        }

        #endregion

        #region Implementações

        public string Titulo { get { return "Financeiro"; } }

        public string SubTitulo { get { return "Valores quitados e pendentes"; } }

        public string TituloRelatorio { get { return Titulo; } }

        public string SubTituloRelatorio { get { return _pessoaDto.ToText; } }

        public async Task<DevExpress.XtraReports.UI.XtraReport> ObterRelatorio()
        {
            // Builds the report on a thread-pool task from the current Model and the credit-limit
            // flag.
            return await Task.Factory.StartNew(() =>
            {
                return Reports.Financeiro.Criar()
                    .ComDto(Model)
                    .ComLimiteCredito(LimiteCreditoInformado)
                    .Build();
            });
        }

        public bool Retrato { get { return true; } }

        #endregion
    }
}
