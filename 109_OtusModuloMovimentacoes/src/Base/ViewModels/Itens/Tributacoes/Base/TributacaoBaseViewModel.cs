/*
 * Percentage-based tax view model. Every property setter mirrors its value into the wrapped
 * TributacaoBaseDto, and setting Percentual also recomputes Valor from ValorBaseCalculo through
 * CalculoService. ProjectedAsViewModel loads the properties from the DTO, AtualizarDto copies them
 * onto a given DTO, and Totalizar takes base and value from supplied totals.
 */
#region

using System.Linq.Expressions;

using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base
{
    public abstract class TributacaoBaseViewModel : ViewModelDtoBase<TributacaoBaseDto>
    {
        #region Construtores
        
        protected TributacaoBaseViewModel(TributacaoBaseDto dto) : base(dto)
        {}

        #endregion
        
        #region Propriedades

        public decimal Percentual
        {
            get
            {
                return GetProperty(() => Percentual);
            }
            set
            {
                // Only a Percentual change recalculates Valor. Changing ValorBaseCalculo alone
                // leaves Valor as it was until Percentual or Totalizar sets it.
                SetProperty(() => Percentual,
                            value,
                            () =>
                            {
                                Dto.Percentual = Percentual;
                                OnCalcular();
                            });
            }
        }

        /// <summary>
        /// The result goes through the Valor setter, so Dto.Valor is updated as well.
        /// </summary>
        private void OnCalcular()
        {
            Valor = CalculoService.CalcularValorImposto(ValorBaseCalculo, Percentual);
        }

        public decimal PercentualBaseCalculo
        {
            get
            {
                return GetProperty(() => PercentualBaseCalculo);
            }
            set
            {
                SetProperty(() => PercentualBaseCalculo,
                            value,
                            () =>
                            {
                                Dto.PercentualBaseCalculo = PercentualBaseCalculo;
                            });
            }
        }

        public decimal ValorBaseCalculo
        {
            get
            {
                return GetProperty(() => ValorBaseCalculo);
            }
            set
            {
                SetProperty(() => ValorBaseCalculo,
                            value,
                            () =>
                            {
                                Dto.ValorBaseCalculo = ValorBaseCalculo;
                            });
            }
        }


        public decimal Valor
        {
            get
            {
                return GetProperty(() => Valor);
            }
            set
            {
                SetProperty(() => Valor,
                            value,
                            () =>
                            {
                                Dto.Valor = Valor;
                            });
            }
        }

        #endregion
       
        /// <summary>
        /// Percentual is left untouched, and Valor is taken as given rather than recalculated.
        /// </summary>
        public virtual void Totalizar(TributacaoBaseDto percentualDto)
        {
            ValorBaseCalculo = percentualDto.ValorBaseCalculo;
            Valor = percentualDto.Valor;
        }

        #region Métodos Sobreescritos

        /// <summary>
        /// Percentual is set first, so OnCalcular runs with the previous ValorBaseCalculo.
        /// Dto.Valor is assigned afterwards, so the stored value wins over that calculation.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Percentual = Dto.Percentual;
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            Valor = Dto.Valor;
            PercentualBaseCalculo = Dto.PercentualBaseCalculo;
        }

        /// <summary>
        /// Input that is not a TributacaoBaseDto is ignored.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if ((dto is TributacaoBaseDto) == false)
            {
                return;
            }

            var value = HelperObject.To<TributacaoBaseDto>(dto);

            value.Percentual = Percentual;
            value.ValorBaseCalculo = ValorBaseCalculo;
            value.Valor = Valor;
            value.PercentualBaseCalculo = PercentualBaseCalculo;
            
            base.AtualizarDto(ref value);
        }

        #endregion
    }
}
