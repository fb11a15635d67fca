/*
 * Row that pairs a CFOP code with the fiscal operation chosen to correspond to it.
 * CfopCorrespondente is a read-only display text built from that operation, and a Required rule
 * marks the row invalid while it is empty. The selection parameter opens a list view, stores the
 * chosen operation and raises the change notification for the display text.
 */
using System.ComponentModel.DataAnnotations;
using System.Reactive;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class ItemRelacaoCfopViewModel : global::MelriRa.Infrastructure.Crosscutting.Mvvm.ViewModelValidationBase
    {
        public ItemRelacaoCfopViewModel() { }

        public ItemRelacaoCfopViewModel(int codigoCfop, OperacaoFiscalDto operacaoFiscalCorrespondente)
        {
            this.CodigoCfop = codigoCfop;
            this.OperacaoFiscalCorrespondente = operacaoFiscalCorrespondente;
        }

        public int CodigoCfop
        {
            get { return GetProperty(() => this.CodigoCfop); }
            set { SetProperty(() => this.CodigoCfop, value); }
        }

        public OperacaoFiscalDto OperacaoFiscalCorrespondente
        {
            get { return GetProperty(() => this.OperacaoFiscalCorrespondente); }
            set { SetProperty(() => this.OperacaoFiscalCorrespondente, value); }
        }

        /// <summary>
        /// Returns "code - description", or an empty string when there is no operation or it is the
        /// null-object operation. The empty string makes the Required validation fail.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CFOP correspondente' é obrigatório.")]
        public string CfopCorrespondente
        {
            get
            {
                if (!OperacaoFiscalCorrespondente.IsNull() && !OperacaoFiscalCorrespondente.Is<OperacaoFiscalDtoNull>())
                    return string.Format("{0} - {1}", OperacaoFiscalCorrespondente.Cfop.Codigo, OperacaoFiscalCorrespondente.Cfop.Descricao);
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Each read builds a new parameter. Its callback stores the selected operation and raises
        /// the change for CfopCorrespondente, because that property has no setter to raise it.
        /// </summary>
        public virtual SelecaoCommandParameter<OperacaoFiscalDto> CfopCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView", operacaoFiscal =>
                {
                    OperacaoFiscalCorrespondente = operacaoFiscal;
                    RaisePropertyChanged(() => CfopCorrespondente);
                }, true);
            }
        }
    }
}
