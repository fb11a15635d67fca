/*
 * Base for the item view models that edit one tax situation's percentages stored in a
 * PercentualDto. The caller first hands over the selected tax situation with
 * ComSituacaoTributariaSelecionada and then calls ProjectedAsViewModel. Subclasses create their
 * value view models before calling this base last, and the base then hooks each value to Valido
 * and sets the Informacao text that the subclasses extend.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public abstract class SituacaoTributariaItemViewModel : ViewModelDtoBase<PercentualDto>
    {
        /// <summary>
        /// Null until ComSituacaoTributariaSelecionada runs, and it must be set before projection,
        /// because subclasses pass it to their value view models and the summary below reads it.
        /// </summary>
        protected SituacaoTributariaDto SituacaoTributariaDto;

        protected SituacaoTributariaItemViewModel(PercentualDto dto) : base(dto)
        {
        }

        public virtual string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        public void ComSituacaoTributariaSelecionada(SituacaoTributariaDto situacaoTributariaDto)
        {
            SituacaoTributariaDto = situacaoTributariaDto;
        }
         
        public override void ProjectedAsViewModel()
        {
            // Matches on the declared property type, either ValorViewModel itself or a type whose
            // direct base is ValorViewModel, so every matching value re-raises Valido whenever it
            // changes.
            foreach (var propriedade in GetType().GetProperties().Where(x => x.PropertyType == typeof(ValorViewModel) || x.PropertyType.BaseType == typeof(ValorViewModel)).ToListEmptyWhenNull())
            {
                propriedade.GetValue(this).ToDo<ValorViewModel>(x =>
                {
                    x.SetarAcaoAoAlterouValor(() => RaisePropertyChanged(() => Valido));
                });
            }
            // A CSTICMSDto gives CST text; any other tax situation gives CSOSN text, where the 000
            // format pads a numeric code to three digits, so 5 becomes 005.
            Informacao = SituacaoTributariaDto.Is<CSTICMSDto>() ? $"Origem merc.: {Dto.OrigemMercadoria.Codigo} CST {SituacaoTributariaDto.Codigo}" 
                                                                : $"Origem merc.: {Dto.OrigemMercadoria.Codigo} CSOSN {SituacaoTributariaDto.Codigo:000}";
        }
    }
}
