/*
 * Builds the two tabs of an IBS/CBS tax record form. The general tab wraps the DTO in a
 * TributacaoIbsCbsViewModel. The percentual tab wraps each entry of UfTributacoes in a row view
 * model, validated against the record's issuer state.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class TributacaoIbsCbsFormulario : FormularioEntity<TributacaoIbsCbsDto>
    {
        public TributacaoIbsCbsFormulario(TributacaoIbsCbsDto dto) : base(dto)
        {
            // Each row receives the states of every entry in the record, including its own.
            var ufsTributacaoViewModel = base.Dto.UfTributacoes.Select(x => new UFTributacaoReformaTributariaViewModel(x, base.Dto.UfTributacoes.Select(y => y.UF))).ToListEmptyWhenNull();
            this.CriarAbas(dto, ufsTributacaoViewModel);
        }

        private void CriarAbas(TributacaoIbsCbsDto dto, List<UFTributacaoReformaTributariaViewModel> ufsTributacaoViewModel)
        {
            this.AdicionarProjetarAbas
            (
                new TributacaoIbsCbsAbaViewModel(new TributacaoIbsCbsViewModel(dto)),
                 new PercentualIbsCbsAbaViewModel(new PercentualIbsCbsViewModel(Dto.UFEmitente, ufsTributacaoViewModel))
            );
        }
    }
}
