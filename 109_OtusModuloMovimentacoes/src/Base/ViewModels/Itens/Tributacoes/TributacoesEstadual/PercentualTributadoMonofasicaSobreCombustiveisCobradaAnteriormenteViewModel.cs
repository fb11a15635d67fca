/*
 * Holds the AdRem rate and amount retained earlier, plus the taxed quantities, for a
 * PercentualTributadoViewModel entry. Each property stores its value through
 * GetProperty/SetProperty. It also hands SetProperty a callback that writes the value into the
 * matching Dto field. ProjectedAsViewModel fills the four properties from Dto, and AtualizarDto
 * copies them into a supplied PercentualDto. Both finish by calling PercentualTributadoViewModel
 * for the inherited data, and the Interestadual subclass repeats the same four copies before
 * calling these overrides.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel : PercentualTributadoViewModel
    {
        public PercentualTributadoMonofasicaSobreCombustiveisCobradaAnteriormenteViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// The callback passed to SetProperty keeps Dto.PercentualAdRemRetidoAnteriormente in line
        /// with this property. The properties below follow the same pattern.
        /// </summary>
        public decimal PercentualAdRemRetidoAnteriormente
        {
            get { return GetProperty(() => PercentualAdRemRetidoAnteriormente); }
            set
            {
                SetProperty(() => PercentualAdRemRetidoAnteriormente, value,
                    () => Dto.PercentualAdRemRetidoAnteriormente = PercentualAdRemRetidoAnteriormente);
            }
        }

        public decimal ValorAdRemRetidoAnteriormente
        {
            get { return GetProperty(() => ValorAdRemRetidoAnteriormente); }
            set
            {
                SetProperty(() => ValorAdRemRetidoAnteriormente, value,
                    () => Dto.ValorAdRemRetidoAnteriormente = ValorAdRemRetidoAnteriormente);
            }
        }

        public decimal QuantidadeTributada
        {
            get { return GetProperty(() => QuantidadeTributada); }
            set
            {
                SetProperty(() => QuantidadeTributada, value, () => Dto.QuantidadeTributada = QuantidadeTributada);
            }
        }

        public decimal QuantidadeTributadaRetidaAnteriormente
        {
            get { return GetProperty(() => QuantidadeTributadaRetidaAnteriormente); }
            set
            {
                SetProperty(() => QuantidadeTributadaRetidaAnteriormente, value, () => Dto.QuantidadeTributadaRetidaAnteriormente  = QuantidadeTributadaRetidaAnteriormente);
            }
        }

        /// <summary>
        /// Own fields are set first. The base override then loads the inherited ones from the same
        /// Dto.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualAdRemRetidoAnteriormente = Dto.PercentualAdRemRetidoAnteriormente;
            ValorAdRemRetidoAnteriormente = Dto.ValorAdRemRetidoAnteriormente;
            QuantidadeTributada = Dto.QuantidadeTributada;
            QuantidadeTributadaRetidaAnteriormente = Dto.QuantidadeTributadaRetidaAnteriormente;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Writes the four fields into dto. If dto is null or not a PercentualDto, it returns
        /// before the base runs and leaves the object untouched. Passing the local by ref makes the
        /// base call use T as PercentualDto on the same instance.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            if (percentualDto == null) return;
            percentualDto.PercentualAdRemRetidoAnteriormente = PercentualAdRemRetidoAnteriormente;
            percentualDto.ValorAdRemRetidoAnteriormente = ValorAdRemRetidoAnteriormente;
            percentualDto.QuantidadeTributada = QuantidadeTributada;
            percentualDto.QuantidadeTributadaRetidaAnteriormente = QuantidadeTributadaRetidaAnteriormente;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
