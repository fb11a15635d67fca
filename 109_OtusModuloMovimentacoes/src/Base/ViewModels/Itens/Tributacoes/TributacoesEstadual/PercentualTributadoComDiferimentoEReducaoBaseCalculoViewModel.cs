/*
 * Adds deferral data to the reduced-base row. The deferral percentage and deferred amount are
 * copied into Dto as they change. The calculation-base type and tax benefit code stay in the view
 * model until AtualizarDto. This class loads its fields before the reduced-base projection and
 * writes them before the base AtualizarDto. Its Totalizar override refreshes ValorDiferido before
 * the inherited totals run.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq.Expressions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoComDiferimentoEReducaoBaseCalculoViewModel : PercentualComReducaoBaseCalculoViewModel
    {
        #region construtor

        public PercentualTributadoComDiferimentoEReducaoBaseCalculoViewModel(PercentualDto dto) : base(dto)
        {
        }

        #endregion

        #region propriedades

        public decimal PercentualDiferimento
        {
            get { return GetProperty(() => PercentualDiferimento); }
            set
            {
                SetProperty(() => PercentualDiferimento, value, () =>
                {
                    Dto.To<PercentualDto>().PercentualDiferimento = PercentualDiferimento;
                });
            }
        }

        public decimal ValorDiferido
        {
            get { return GetProperty(() => ValorDiferido); }
            set
            {
                SetProperty(() => ValorDiferido, value, () =>
                {
                    Dto.To<PercentualDto>().ValorDiferido = ValorDiferido;
                });
            }
        }

        public string CodigoBeneficioFiscal
        {
            get { return GetProperty(() => CodigoBeneficioFiscal); }
            set { SetProperty(() => CodigoBeneficioFiscal, value); }
        }

        /// <summary>
        /// Plain auto-property that reaches the Dto only through AtualizarDto.
        /// </summary>
        public TipoBaseCalculoDiferimento TipoBaseCalculoDiferimento { get; set; }
        #endregion

        #region metodos

        public override void ProjectedAsViewModel()
        {
            PercentualDiferimento = Dto.To<PercentualDto>().PercentualDiferimento;
            ValorDiferido = Dto.To<PercentualDto>().ValorDiferido;
            TipoBaseCalculoDiferimento = Dto.TipoBaseCalculoDiferimento;
            CodigoBeneficioFiscal = Dto.CodigoBeneficioFiscal;
            base.ProjectedAsViewModel();

        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as PercentualDto;

            // A dto of another type leaves all fields unwritten, including the base ones.
            if (dtoConvertido.IsNull()) return;

            dtoConvertido.PercentualDiferimento = PercentualDiferimento;
            dtoConvertido.ValorDiferido = ValorDiferido;
            dtoConvertido.TipoBaseCalculoDiferimento = TipoBaseCalculoDiferimento;
            dtoConvertido.CodigoBeneficioFiscal = CodigoBeneficioFiscal;
            base.AtualizarDto(ref dtoConvertido);
        }

        /// <summary>
        /// Sets ValorDiferido first, and its callback copies it into Dto; the inherited totals run
        /// afterwards.
        /// </summary>
        public override void Totalizar(PercentualDto percentualDto)
        {
            ValorDiferido = percentualDto.ValorDiferido;
            base.Totalizar(percentualDto);
        }

        #endregion
    }
}
