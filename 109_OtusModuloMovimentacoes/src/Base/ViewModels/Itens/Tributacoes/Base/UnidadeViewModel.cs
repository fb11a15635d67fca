/*
 * Per-unit tax view model exposed as IIPIViewModel. Valor and ValorUnidade mirror into the wrapped
 * DTO whenever they are set, and no calculation links them. ProjectedAsViewModel loads both from
 * the DTO, Totalizar copies both from supplied totals, and AtualizarDto writes both onto a given
 * TributacaoBaseDto.
 */
#region

using System.Linq.Expressions;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI;

using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.Base
{
    public abstract class UnidadeViewModel : ViewModelDtoBase<TributacaoBaseDto>, IIPIViewModel
    {
        protected UnidadeViewModel(TributacaoBaseDto dto) : base(dto)
        {}

        #region Propriedades
        
        [NaoPermitirValorMenorIgualZeroAttribute]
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
                            () => Dto.Valor = Valor);
            }
        }

        [NaoPermitirValorMenorIgualZeroAttribute]
        public decimal ValorUnidade
        {
            get
            {
                return GetProperty(() => ValorUnidade);
            }
            set
            {
                SetProperty(() => ValorUnidade,
                            value,
                            () => Dto.ValorUnidade = ValorUnidade);
            }
        }

        #endregion
        
        #region Métodos Sobreescritos

        /// <summary>
        /// Input that is not a TributacaoBaseDto is ignored. Only these two fields are written
        /// before the base class runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if ((dto is TributacaoBaseDto) == false)
            {
                return;
            }

            var value = HelperObject.To<TributacaoBaseDto>(dto);
            value.ValorUnidade = ValorUnidade;
            value.Valor = Valor;

            base.AtualizarDto(ref value);
        }

        #endregion

        /// <summary>
        /// Both values are copied as given, with Valor first, and nothing is recalculated.
        /// </summary>
        public void Totalizar(TributacaoBaseDto tributacao)
        {
            Valor = tributacao.Valor;
            ValorUnidade = tributacao.ValorUnidade;
        }

        public override void ProjectedAsViewModel()
        {
            Valor = Dto.Valor;
            ValorUnidade = Dto.ValorUnidade;
        }


    }
}
