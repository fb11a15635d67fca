/*
 * Shared base for the instruction combo boxes: it matches entries by Codigo and leaves the label
 * and the null-object copy for its subclasses to define.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.Instrucoes
{
    public abstract class InstrucaoComboBoxViewModel : ComboBoxViewModel<InstrucaoDto>
    {
        protected InstrucaoComboBoxViewModel(IEnumerable<InstrucaoDto> dto) : base(dto)
        {
        }

        /// <summary>
        /// Empty label here; the first and second instruction subclasses override it with their own
        /// text.
        /// </summary>
        public override string Descricao => string.Empty;

        public override void Posicionar(InstrucaoDto dto)
        {
            Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }
    }
}
