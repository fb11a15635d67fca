/*
 * Wraps an IndicadorLocalOperacaoDto as two notifying properties, Codigo and Descricao. No derived
 * label or callback is attached, unlike the CFOP wrapper.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class IndicadorLocalOperacaoViewModel : ViewModelDtoBase<IndicadorLocalOperacaoDto>
    {
        public IndicadorLocalOperacaoViewModel()
        {
        }

        public IndicadorLocalOperacaoViewModel(IndicadorLocalOperacaoDto dto)
            : base(dto)
        {
        }

        public int Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value); }
        } 
        
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        } 

        /// <summary>
        /// Copies both values from the wrapped Dto, so it needs Dto to be set, normally through the
        /// dto constructor.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
        }
    }
}
