/*
 * Form wrapper around a payment DTO that builds one payment view model carrying the commission
 * references and adds it as a tab.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;

namespace Otus.Modulo.Pagamentos.ViewModels
{
    public class PagamentoFormulario : FormularioEntity<PagamentoDto>
    {
        public PagamentoFormulario(PagamentoDto dto, IEnumerable<string> comissoesReferencias) : base(dto)
        {
            // Uses the base class's Dto property, which base(dto) has already set.
            var pagarViewModel = new PagamentoViewModel(Dto) { ComissoesReferencias = comissoesReferencias };

            AdicionarProjetarAbas(new PagamentoAbaViewModel(pagarViewModel));
        }
    }
}
