/*
 * Main-tab view model for a ticket. It copies Ativo, Descricao and the validity period from the
 * TicketDto into bindable properties and writes them back in AtualizarDto. Through
 * IViewModelPrincipal it also supplies the list and record titles and creates a
 * GerenciadorTicketFormulario over its Dto.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public class GerenciadorTicketViewModel : ViewModelAtivoBase<TicketDto>, IViewModelPrincipal
    {
        public GerenciadorTicketViewModel()
        {
        }

        public GerenciadorTicketViewModel(TicketDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Rejects null, empty or whitespace-only descriptions with this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public DateTime PeriodoVigenciaInicial
        {
            get { return GetProperty(() => PeriodoVigenciaInicial); }
            set { SetProperty(() => PeriodoVigenciaInicial, value); }
        }

        public DateTime PeriodoVigenciaFinal
        {
            get { return GetProperty(() => PeriodoVigenciaFinal); }
            set { SetProperty(() => PeriodoVigenciaFinal, value); }
        }

        /// <summary>
        /// Computed from Dto.Tipo on every read. It is true for every type except Referenciado.
        /// </summary>
        public bool IsReferenciaVisivel => Dto.Tipo != TipoTicket.Referenciado;

        public bool IsTicketGeradorVisivel => Dto.Tipo == TipoTicket.TicketGerador;

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;

            // An unset date (DateTime.MinValue) falls back to today at midnight for the start. For
            // the end it falls back to HelperDate.ToFinalDia applied to the current moment.
            PeriodoVigenciaInicial = Dto.PeriodoVigenciaInicial == DateTime.MinValue ? DateTime.Now.Date : Dto.PeriodoVigenciaInicial;
            PeriodoVigenciaFinal = Dto.PeriodoVigenciaFinal == DateTime.MinValue ? HelperDate.ToFinalDia(DateTime.Now) : Dto.PeriodoVigenciaFinal;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is TicketDto value))
            {
                return;
            }

            value.Ativo = Ativo;
            value.Descricao = Descricao;
            // Dates are written exactly as edited, with no check that the start precedes the end.
            value.PeriodoVigenciaInicial = PeriodoVigenciaInicial;
            value.PeriodoVigenciaFinal = PeriodoVigenciaFinal;

            // DataEmissao is stamped only while it is still MinValue, so an existing emission date
            // survives later saves.
            if (value.DataEmissao == DateTime.MinValue)
                value.DataEmissao = DateTime.Now;

            base.AtualizarDto(ref value);
        }

        public string ToTituloLista() => "Gerenciador de tickets";

        /// <summary>
        /// Each call creates a new form over this view model's Dto.
        /// </summary>
        public IFormulario CriarFormulario() => new GerenciadorTicketFormulario(Dto);

        public string ToTituloFicha() => "Gerenciador de ticket";
    }
};
