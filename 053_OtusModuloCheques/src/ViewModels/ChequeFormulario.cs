/*
 * Builds a form around a cheque DTO. The base keeps the DTO, and one ChequeViewModel is built from
 * it and the given company. Two tab view models that share that one instance are then added.
 */
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.Cheques.ViewModels
{
    public class ChequeFormulario : FormularioEntity<ChequeDto>
    {
        public ChequeFormulario(ChequeDto dto, Pessoa empresa) : base(dto)
        {
            var ChequeViewModel = new ChequeViewModel(base.Dto, empresa);

            AdicionarProjetarAbas(
                new ChequeAbaViewModel(ChequeViewModel),
                new ChequeParcelasAbaViewModel(new ChequeParcelasViewModel(ChequeViewModel)));
        }
    }
}
