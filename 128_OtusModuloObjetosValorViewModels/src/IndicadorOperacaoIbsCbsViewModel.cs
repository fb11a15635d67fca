/*
 * Wraps an IndicadorOperacaoIbsCbsDto as plain notifying Codigo and Descricao properties. There is
 * no combined label and no setter callback, so only the two properties themselves raise changes.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class IndicadorOperacaoIbsCbsViewModel : ViewModelDtoBase<IndicadorOperacaoIbsCbsDto>
    {
        public IndicadorOperacaoIbsCbsViewModel()
        {
        }

        public IndicadorOperacaoIbsCbsViewModel(IndicadorOperacaoIbsCbsDto dto)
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
        /// Reads from the wrapped Dto, so the parameterless constructor path needs Dto assigned
        /// before this runs.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
        }
    }
}
