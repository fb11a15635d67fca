/*
 * Taxed percentage view model for fuel with both own and retained amounts. It keeps six decimal
 * fields: PercentualAdRem, ValorAdRem, PercentualAdRemRetido, ValorAdRemRetido,
 * QuantidadeTributada and QuantidadeTributadaRetida. Each one mirrors a PercentualDto member
 * through a SetProperty callback. ProjectedAsViewModel loads all six from Dto and AtualizarDto
 * writes all six to a target DTO; both then delegate to PercentualTributadoViewModel for the
 * inherited fields.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel : PercentualTributadoViewModel
    {
        public PercentualTributadoMonofasicaPropriaResponsabilidadeRetencaoCombustiveisViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// This and the five properties below follow one pattern: the getter reads the stored
        /// value, and the setter stores it and passes a callback that copies it into the Dto member
        /// of the same name.
        /// </summary>
        public decimal PercentualAdRem
        {
            get { return GetProperty(() => PercentualAdRem); }
            set { SetProperty(() => PercentualAdRem, value, () => Dto.PercentualAdRem = PercentualAdRem); }
        }

        public decimal ValorAdRem
        {
            get { return GetProperty(() => ValorAdRem); }
            set { SetProperty(() => ValorAdRem, value, () => Dto.ValorAdRem = ValorAdRem); }
        }

        public decimal PercentualAdRemRetido
        {
            get { return GetProperty(() => PercentualAdRemRetido); }
            set { SetProperty(() => PercentualAdRemRetido, value, () => Dto.PercentualAdRemRetido = PercentualAdRemRetido); }
        }

        public decimal ValorAdRemRetido
        {
            get { return GetProperty(() => ValorAdRemRetido); }
            set { SetProperty(() => ValorAdRemRetido, value, () => Dto.ValorAdRemRetido = ValorAdRemRetido); }
        }

        public decimal QuantidadeTributada
        {
            get { return GetProperty(() => QuantidadeTributada); }
            set { SetProperty(() => QuantidadeTributada, value, () => Dto.QuantidadeTributada = QuantidadeTributada); }
        }

        public decimal QuantidadeTributadaRetida
        {
            get { return GetProperty(() => QuantidadeTributadaRetida); }
            set { SetProperty(() => QuantidadeTributadaRetida, value, () => Dto.QuantidadeTributadaRetida = QuantidadeTributadaRetida); }
        }

        /// <summary>
        /// All six fields are loaded before the base projection, so the base runs with these values
        /// already set.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = Dto.PercentualAdRem;
            PercentualAdRemRetido = Dto.PercentualAdRemRetido;
            ValorAdRem = Dto.ValorAdRem;
            ValorAdRemRetido = Dto.ValorAdRemRetido;
            QuantidadeTributada = Dto.QuantidadeTributada;
            QuantidadeTributadaRetida = Dto.QuantidadeTributadaRetida;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// A null dto, or one that is not a PercentualDto, returns without writing anything.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacao = dto as PercentualDto;
            if (tributacao == null)
            {
                return;
            }

            // The assignments touch separate members, so their order has no effect. The same
            // object is then passed on, and the base fills in its inherited fields.
            tributacao.PercentualAdRemRetido = PercentualAdRemRetido;
            tributacao.PercentualAdRem = PercentualAdRem;
            tributacao.ValorAdRem = ValorAdRem;
            tributacao.ValorAdRemRetido = ValorAdRemRetido;
            tributacao.QuantidadeTributada = QuantidadeTributada;
            tributacao.QuantidadeTributadaRetida = QuantidadeTributadaRetida;

            base.AtualizarDto(ref tributacao);
        }
    }
}
