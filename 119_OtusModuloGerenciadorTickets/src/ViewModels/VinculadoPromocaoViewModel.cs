/*
 * Editor for tickets linked to a promotion. On construction it copies the stored usage limit and
 * starts an asynchronous service call that loads the promotion referenced by
 * Dto.Detalhe.PromocaoReferencia. The user can replace that promotion by picking one through
 * PromocaoCommandParameter. AtualizarDto writes the type, the chosen promotion's Id and the limit
 * back into the same TicketDto.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class VinculadoPromocaoViewModel : TipoTicketViewModel
    {
        public VinculadoPromocaoViewModel(TicketDto ticketDto) : base(ticketDto.TipoToText)
        {
            Dto = ticketDto;
            ProjectedAsViewModel();
        }

        public TicketDto Dto { get; set; }

        /// <summary>
        /// A new parameter is built on each read. A pick simply assigns the chosen DTO to Promocao.
        /// </summary>
        public ISelecaoCommandParameter PromocaoCommandParameter =>
            new SelecaoCommandParameter<PromocaoScanntechDto>("PromocaoScanntechListaView", dto =>
            {
                Promocao = dto;
            });

        public PromocaoScanntechDto Promocao
        {
            get { return GetProperty(() => Promocao); }
            set { SetProperty(() => Promocao, value); }
        }

        public int LimiteUtilizacao
        {
            get { return GetProperty(() => LimiteUtilizacao); }
            set { SetProperty(() => LimiteUtilizacao, value); }
        }

        /// <summary>
        /// The limit edited here is copied into the DTO, together with the type and the promotion
        /// reference.
        /// </summary>
        public override void AtualizarDto(TicketDto ticketDto)
        {
            ticketDto.Tipo = TipoTicket.VinculadoPromocao;
            ticketDto.Detalhe.PromocaoReferencia = Promocao.Id;
            ticketDto.LimiteUtilizacao = LimiteUtilizacao;
        }

        public void ProjectedAsViewModel()
        {
            // The call is not awaited, so the constructor returns before Promocao is assigned; the
            // continuation sets it whenever the call completes.
            DadosSistema.GetService().Canal<IPromocaoScanntechModuleService, Task<PromocaoScanntechDto>>(service => service.ObterPromocaoScanntech(Dto.Detalhe.PromocaoReferencia))
                .ContinueWith(task =>
                {
                    // A failed load shows the exception through HelperException and leaves
                    // Promocao as it was.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    Promocao = task.Result;
                });

            // The limit comes straight from the DTO, independently of the promotion load.
            LimiteUtilizacao = Dto.LimiteUtilizacao;
        }
    }
}
