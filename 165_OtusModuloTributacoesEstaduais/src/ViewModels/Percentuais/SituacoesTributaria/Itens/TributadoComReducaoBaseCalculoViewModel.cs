/*
 * Adds reduced-base fields to the taxed item view model: a base-calculation percentage of zero or
 * more, an ICMS exemption-reason combo box and a list of TipoBaseCalculoDesonerado choices.
 * ProjectedAsViewModel fills these from the PercentualDto and then calls the parent. AtualizarDto
 * writes them back and then calls the parent, so this level handles only its own fields and leaves
 * the rest to TributadoViewModel.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoViewModel : TributadoViewModel
    {
        public TributadoComReducaoBaseCalculoViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualBaseCalculo { get; set; }

        [Valid]
        public MotivoDesoneracaoIcmsComboBoxViewModel MotivoDesoneracaoIcms { get; set; }

        public Lista<KeyValuePair<string, TipoBaseCalculoDesonerado>> TiposBaseCalculoDesonerado { get; set; }

        public override string Informacao
        {
            get
            {
                // The base-percentage part is added only once ProjectedAsViewModel has created
                // PercentualBaseCalculo; for example, parent "A" and child text "60" give "A -
                // Perc. BC: 60".
                string info = HelperObject.IsNot(PercentualBaseCalculo).Null()
                    ? string.Format("{0} - Perc. BC: {1}", base.Informacao, PercentualBaseCalculo.Informacao)
                    : base.Informacao;

                if (HelperObject.IsNot(MotivoDesoneracaoIcms).Null())
                {
                    // The exemption reason's own text is appended as is, with no separator added
                    // here.
                    info += MotivoDesoneracaoIcms.Informacao;
                }

                return info;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // A fresh list is built on each projection, loaded with the name/value pairs
            // HelperEnum returns for the enum, and positioned with a predicate matching the DTO's
            // stored type.
            TiposBaseCalculoDesonerado = new Lista<KeyValuePair<string, TipoBaseCalculoDesonerado>>();
            TiposBaseCalculoDesonerado.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoDesonerado>());
            TiposBaseCalculoDesonerado.Posicionar(x => x.Value == Dto.TipoBaseCalculoDesonerado);

            PercentualBaseCalculo = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualBaseCalculo, "Percentual da base de cálculo");
            MotivoDesoneracaoIcms = new MotivoDesoneracaoIcmsComboBoxViewModel(Dto.MotivoDesoneracaoIcms, SituacaoTributariaDto);
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;

            // A DTO that is not a PercentualDto is left untouched, and the parent is not called.
            if(percentualDto.IsNull()) return;

            // Each child is read without a null check, so ProjectedAsViewModel must have run
            // first; the enum choice comes back through ItemSelecionado.
            percentualDto.PercentualBaseCalculo = PercentualBaseCalculo.Valor;
            percentualDto.MotivoDesoneracaoIcms = MotivoDesoneracaoIcms.Dto();
            percentualDto.TipoBaseCalculoDesonerado = TiposBaseCalculoDesonerado.ItemSelecionado.Value;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
