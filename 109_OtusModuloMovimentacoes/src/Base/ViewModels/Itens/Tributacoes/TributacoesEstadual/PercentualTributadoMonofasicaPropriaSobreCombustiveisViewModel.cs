/*
 * Taxed percentage view model for fuel without the retained amounts. It adds PercentualAdRem,
 * ValorAdRem and QuantidadeTributada on top of PercentualTributadoViewModel, each mirrored into
 * Dto by its setter callback. ProjectedAsViewModel loads them and AtualizarDto writes them before
 * delegating to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaPropriaSobreCombustiveisViewModel : PercentualTributadoViewModel
    {
        public PercentualTributadoMonofasicaPropriaSobreCombustiveisViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Like ValorAdRem and QuantidadeTributada below, the setter passes a callback that copies
        /// the value into the Dto member of the same name.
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

        public decimal QuantidadeTributada
        {
            get { return GetProperty(() => QuantidadeTributada); }
            set { SetProperty(() => QuantidadeTributada, value, () => Dto.QuantidadeTributada = QuantidadeTributada); }
        }

        public override void ProjectedAsViewModel()
        {
            PercentualAdRem = Dto.PercentualAdRem;
            ValorAdRem = Dto.ValorAdRem;
            QuantidadeTributada = Dto.QuantidadeTributada;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// A null dto, or one that is not a PercentualDto, returns without any writes. Otherwise
        /// the three fields are set on the same object and the base finishes the rest.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacao = dto as PercentualDto;
            if (tributacao == null)
            {
                return;
            }

            tributacao.PercentualAdRem = PercentualAdRem;
            tributacao.ValorAdRem = ValorAdRem;
            tributacao.QuantidadeTributada = QuantidadeTributada;

            base.AtualizarDto(ref tributacao);
        }
    }
}
