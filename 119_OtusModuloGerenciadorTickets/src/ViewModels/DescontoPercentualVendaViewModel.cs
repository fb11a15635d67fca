/*
 * Edits a percentage discount on the whole sale. The constructor copies the discount and usage
 * limit from the given TicketDto into change-tracked properties for the form to bind. AtualizarDto
 * writes them back and marks the ticket type as a sale discount.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class DescontoPercentualVendaViewModel : TipoTicketViewModel
    {
        public DescontoPercentualVendaViewModel(TicketDto ticketDto)
            : base(ticketDto.TipoToText)
        {
            Dto = ticketDto;
            ProjectedAsViewModel();
        }

        public TicketDto Dto { get; set; }

        public string PrefixoBeneficioToText => "O cliente recebe um desconto de:";
        public string SufixoBeneficioToText => "% no total da venda";

        /// <summary>
        /// Zero or negative values fail this validation rule. The setter also raises a change for
        /// Valid so that bound controls check it again.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Desconto' deve ser maior que zero.")]
        public decimal Desconto
        {
            get
            {
                return GetProperty(() => Desconto);
            }
            set
            {
                SetProperty(() => Desconto, value, () => RaisePropertyChanged(() => Valid));
            }
        }

        public int LimiteUtilizacao
        {
            get
            {
                return GetProperty(() => LimiteUtilizacao);
            }
            set
            {
                SetProperty(() => LimiteUtilizacao, value);
            }
        }

        /// <summary>
        /// Writes into the DTO that is passed in, which need not be Dto. Detalhe must already be
        /// non-null.
        /// </summary>
        public override void AtualizarDto(TicketDto ticketDto)
        {
            ticketDto.Tipo = TipoTicket.DescontoVenda;
            ticketDto.Detalhe.Desconto = Desconto;
            ticketDto.LimiteUtilizacao = LimiteUtilizacao;
        }

        /// <summary>
        /// Runs through the setters, so loading a stored discount also raises the Valid
        /// notification.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            Desconto = Dto.Detalhe.Desconto;
            LimiteUtilizacao = Dto.LimiteUtilizacao;
        }
    }
}
