/*
 * A bindable row for an auxiliary sales document listed on a panel, with a selection flag and a
 * shortcut command. It is built by chaining from Criar. The Com methods mutate and return the same
 * instance, and Build then returns a separate copy holding the summary and the command.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class DocumentoAuxiliarVendaLocal : BindableBase
    {
        private DocumentoAuxiliarVendaLocal() { }

        private DocumentoAuxiliarVendaLocal(ResumoMovimentacaoDto resumoMovimentacao, ICommand command)
        {
            CtrlPCommand = command;
            ResumoMovimentacao = resumoMovimentacao;
        }

        /// <summary>
        /// Build does not copy this flag, so a built copy always starts unselected.
        /// </summary>
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public ResumoMovimentacaoDto ResumoMovimentacao { get; protected set; }

        public ICommand CtrlPCommand { get; set; }

        /// <summary>
        /// This reads ResumoMovimentacao directly, so ComResumoMovimentacao must be called before
        /// the object is displayed.
        /// </summary>
        public override string ToString()
        {
            return $"Número: {ResumoMovimentacao.Numero} Cliente: {ResumoMovimentacao.NomePessoa}";
        }

        public static DocumentoAuxiliarVendaLocal Criar()
        {
            return new DocumentoAuxiliarVendaLocal();
        }

        public DocumentoAuxiliarVendaLocal ComResumoMovimentacao(ResumoMovimentacaoDto resumoMovimentacao)
        {
            ResumoMovimentacao = resumoMovimentacao;
            return this;
        }

        public DocumentoAuxiliarVendaLocal ComCommand(ICommand command)
        {
            CtrlPCommand = command;
            return this;
        }

        /// <summary>
        /// Only the summary and the command reach the copy.
        /// </summary>
        public DocumentoAuxiliarVendaLocal Build()
        {
            return new DocumentoAuxiliarVendaLocal(ResumoMovimentacao, CtrlPCommand);
        }
    }
}
