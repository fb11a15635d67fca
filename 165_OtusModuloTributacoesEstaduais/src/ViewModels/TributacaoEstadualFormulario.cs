/*
 * Builds the editing form for a state taxation DTO. Each entry of UfTributacoes becomes a per-UF
 * row carrying the emitter UF, the emitter's tax regime and the UFs of all entries. The main tab
 * and the percentage tab are always added, main first. The ECF tab follows them only when the
 * system runs in PAF-ECF mode.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class TributacaoEstadualFormulario : FormularioEntity<TributacaoEstadualDto>
    {
        public TributacaoEstadualFormulario(TributacaoEstadualDto dto) : base(dto)
        {
            // Every row receives the same full UF list, including its own UF.
            var ufsTributacaoViewModel =
                (from x in Dto.UfTributacoes
                 select new UFTributacaoViewModel(Dto.UFEmitente, Dto.RegimeTributarioEmitente, x,
                 (from y in Dto.UfTributacoes
                  select y.UF).ToList())).ToList().ToListEmptyWhenNull();

            CriarAbas(dto, ufsTributacaoViewModel);
        }

        private void CriarAbas(TributacaoEstadualDto dto, List<UFTributacaoViewModel> ufsTributacaoViewModel)
        {
            AdicionarProjetarAbas(new TributacaoEstadualAbaViewModel(new TributacaoEstadualViewModel(dto)),
                new PercentualEstadualAbaViewModel(new PercentualEstadualViewModel(Dto.UFEmitente,
                Dto.RegimeTributarioEmitente, ufsTributacaoViewModel)));

            if (DadosSistema.IsPafEcf)
            {
                AdicionarProjetarAbas(new TributacaoEcfAbaViewModel(new TributacaoEcfViewModel(Dto.TributacaoEcf)));
            }


        }
    }
}
