/*
 * Second of two instruction combo boxes. It inherits Codigo matching from
 * InstrucaoComboBoxViewModel and adds only its label and a matching null-object copy.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.Instrucoes
{
    public class SegundaInstrucaoComboBoxViewModel : InstrucaoComboBoxViewModel
    {
        public SegundaInstrucaoComboBoxViewModel(IEnumerable<InstrucaoDto> dto) : base(dto)
        {
        }

        public override string Descricao => "Segunda instrução";

        /// <summary>
        /// The null form is built over the same Itens and reports an InstrucaoDtoNull.
        /// </summary>
        protected override ComboBoxViewModel<InstrucaoDto> CriarNulo() => new SegundaInstrucaoComboBoxNullViewModel(Itens);
    }
}
