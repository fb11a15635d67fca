/*
 * Backs the shift closing-check screen. It holds the counted amount for each of twelve payment
 * types, the close time and a note, and shows each amount's difference from the closing recorded
 * in Dto.Fechamento. ProjectedAsViewModel loads the properties from Dto.Conferencia. Each edit to
 * a total recalculates the grand total and total difference. AtualizarDto writes the edited values
 * back as a new Conferencia, and CriarFormulario builds the form that hosts this view model.
 */
using System;
using System.Linq.Expressions;

using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoConferenciaFechamentoViewModel : ViewModelDtoBase<TurnoDto>, IViewModelPrincipal
    {
        public TurnoConferenciaFechamentoViewModel() { }
        public TurnoConferenciaFechamentoViewModel(TurnoDto dto) : base(dto) { }

        /// <summary>
        /// Copies the stored check values into the bindable properties. Their setters run
        /// CalcularTotal as values change, so the totals follow the loaded data.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // A shift already checked keeps its stored close time, while an unchecked one starts
            // at the current local time. Dto.Conferencia is read in both cases, so it must not be
            // null here.
            DataHoraFechamento = Dto.TurnoConferido ? Dto.Conferencia.DataHoraFechamento : DateTime.Now;
            TotalEspecie = Dto.Conferencia.TotalEspecie;
            TotalCheque = Dto.Conferencia.TotalCheque;
            TotalCartao = Dto.Conferencia.TotalCartao;
            TotalVale = Dto.Conferencia.TotalVale;
            TotalValePresente = Dto.Conferencia.TotalValePresente;
            TotalCreditoLoja = Dto.Conferencia.TotalCreditoLoja;
            TotalCarteirasDigitais = Dto.Conferencia.TotalCarteirasDigitais;
            TotalOutrasEspecies = Dto.Conferencia.TotalOutrasEspecies;
            TotalDepositoBancario = Dto.Conferencia.TotalDepositoBancario;
            TotalTed = Dto.Conferencia.TotalTed;
            TotalDoc = Dto.Conferencia.TotalDoc;
            TotalPrazo = Dto.Conferencia.TotalPrazo;
            Observacao = Dto.Conferencia.Observacao;
        }

        /// <summary>
        /// Runs the base update first, then replaces Conferencia on the passed DTO with a new
        /// FechamentoDto built from the current values. Expects dto to be a TurnoDto. TotalGeral,
        /// TotalDiferenca and the differences are derived, so they are not stored.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            base.AtualizarDto<T>(ref dto);

            (dto as TurnoDto).Conferencia = new FechamentoDto()
            {
                DataHoraFechamento = DataHoraFechamento,
                TotalEspecie = TotalEspecie,
                TotalCheque = TotalCheque,
                TotalCartao = TotalCartao,
                TotalVale = TotalVale,
                TotalValePresente = TotalValePresente,
                TotalCreditoLoja = TotalCreditoLoja,
                TotalCarteirasDigitais = TotalCarteirasDigitais,
                TotalOutrasEspecies = TotalOutrasEspecies,
                TotalDepositoBancario = TotalDepositoBancario,
                TotalTed = TotalTed,
                TotalDoc = TotalDoc,
                TotalPrazo = TotalPrazo,
                Observacao = Observacao,
            };
        }

        /// <summary>
        /// Recomputes both totals and raises change notices for the twelve difference properties.
        /// Those properties have no stored value, so without these notices bound views would not
        /// refresh them.
        /// </summary>
        private void CalcularTotal()
        {
            // Example: TotalEspecie 100 and TotalCartao 50, with the rest at zero, give TotalGeral
            // 150.
            TotalGeral = TotalEspecie + TotalCheque + TotalCartao + TotalVale + TotalValePresente +
                         TotalCreditoLoja + TotalCarteirasDigitais + TotalOutrasEspecies + TotalDepositoBancario +
                         TotalTed + TotalDoc + TotalPrazo;

            // Each difference is a counted total minus the matching Dto.Fechamento total. So
            // TotalDiferenca equals TotalGeral minus the sum of those twelve recorded totals.
            TotalDiferenca = DiferencaEspecie + DiferencaCheque + DiferencaCartao + DiferencaVale +
                             DiferencaValePresente + DiferencaCreditoLoja + DiferencaCarteirasDigitais +
                             DiferencaOutrasEspecies + DiferencaDepositoBancario + DiferencaTed + DiferencaDoc + DiferencaPrazo;

            // Notices are raised after both sums are set, one for each difference property, in the
            // same order as the sum above.
            RaisePropertyChanged(() => DiferencaEspecie);
            RaisePropertyChanged(() => DiferencaCheque);
            RaisePropertyChanged(() => DiferencaCartao);
            RaisePropertyChanged(() => DiferencaVale);
            RaisePropertyChanged(() => DiferencaValePresente);
            RaisePropertyChanged(() => DiferencaCreditoLoja);
            RaisePropertyChanged(() => DiferencaCarteirasDigitais);
            RaisePropertyChanged(() => DiferencaOutrasEspecies);
            RaisePropertyChanged(() => DiferencaDepositoBancario);
            RaisePropertyChanged(() => DiferencaTed);
            RaisePropertyChanged(() => DiferencaDoc);
            RaisePropertyChanged(() => DiferencaPrazo);
        }

        /// <summary>
        /// Every Total setter stores the value and then calls CalcularTotal. This keeps the grand
        /// total, the total difference and the difference notices in step with user edits.
        /// </summary>
        public decimal TotalEspecie
        {
            get { return GetProperty(() => TotalEspecie); }
            set { SetProperty(() => TotalEspecie, value, CalcularTotal); }
        }

        /// <summary>
        /// Computed on each read against Dto.Fechamento, which must therefore be set. For example,
        /// 80 counted against 100 recorded gives -20. Its change notice comes only from
        /// CalcularTotal.
        /// </summary>
        public decimal DiferencaEspecie
        {
            get { return TotalEspecie - Dto.Fechamento.TotalEspecie; }
        }

        public decimal TotalCheque
        {
            get { return GetProperty(() => TotalCheque); }
            set { SetProperty(() => TotalCheque, value, CalcularTotal); 
            }
        }

        public decimal DiferencaCheque
        {
            get { return TotalCheque - Dto.Fechamento.TotalCheque; }
        }

        public decimal TotalCartao
        {
            get { return GetProperty(() => TotalCartao); }
            set { SetProperty(() => TotalCartao, value, CalcularTotal); }
        }

        public decimal DiferencaCartao
        {
            get { return TotalCartao - Dto.Fechamento.TotalCartao; }
        }

        public decimal TotalVale
        {
            get { return GetProperty(() => TotalVale); }
            set { SetProperty(() => TotalVale, value, CalcularTotal); }
        }

        public decimal DiferencaVale
        {
            get { return TotalVale - Dto.Fechamento.TotalVale; }
        }

        public decimal TotalValePresente
        {
            get { return GetProperty(() => TotalValePresente); }
            set { SetProperty(() => TotalValePresente, value, CalcularTotal); }
        }

        public decimal DiferencaValePresente
        {
            get { return TotalValePresente - Dto.Fechamento.TotalValePresente; }
        }

        public decimal TotalCreditoLoja
        {
            get { return GetProperty(() => TotalCreditoLoja); }
            set { SetProperty(() => TotalCreditoLoja, value, CalcularTotal); }
        }

        public decimal DiferencaCreditoLoja
        {
            get { return TotalCreditoLoja - Dto.Fechamento.TotalCreditoLoja; }
        }

        public decimal TotalCarteirasDigitais
        {
            get { return GetProperty(() => TotalCarteirasDigitais); }
            set { SetProperty(() => TotalCarteirasDigitais, value, CalcularTotal); }
        }

        public decimal DiferencaCarteirasDigitais
        {
            get { return TotalCarteirasDigitais - Dto.Fechamento.TotalCarteirasDigitais; }
        }

        public decimal TotalOutrasEspecies
        {
            get { return GetProperty(() => TotalOutrasEspecies); }
            set { SetProperty(() => TotalOutrasEspecies, value, CalcularTotal); }
        }

        public decimal DiferencaOutrasEspecies
        {
            get { return TotalOutrasEspecies - Dto.Fechamento.TotalOutrasEspecies; }
        }

        public decimal TotalDepositoBancario
        {
            get { return GetProperty(() => TotalDepositoBancario); }
            set { SetProperty(() => TotalDepositoBancario, value, CalcularTotal); }
        }

        public decimal DiferencaDepositoBancario
        {
            get { return TotalDepositoBancario - Dto.Fechamento.TotalDepositoBancario; }
        }

        public decimal TotalTed
        {
            get { return GetProperty(() => TotalTed); }
            set { SetProperty(() => TotalTed, value, CalcularTotal); }
        }

        public decimal DiferencaTed
        {
            get { return TotalTed - Dto.Fechamento.TotalTed; }
        }

        public decimal TotalDoc
        {
            get { return GetProperty(() => TotalDoc); }
            set { SetProperty(() => TotalDoc, value, CalcularTotal); }
        }

        public decimal DiferencaDoc
        {
            get { return TotalDoc - Dto.Fechamento.TotalDoc; }
        }

        public decimal TotalPrazo
        {
            get { return GetProperty(() => TotalPrazo); }
            set { SetProperty(() => TotalPrazo, value, CalcularTotal); }
        }

        public decimal DiferencaPrazo
        {
            get { return TotalPrazo - Dto.Fechamento.TotalPrazo; }
        }

        /// <summary>
        /// Checked through DadosSistema on every read and raises no change notice, so bound
        /// controls see the value from when they last read it.
        /// </summary>
        public bool PermitirAlterarDataHoraAberturaFechamentoTurno =>
            DadosSistema
                .VerificarPermissao<Turno, PermitirAlterarDataHoraAberturaFechamentoTurno>();

        /// <summary>
        /// Changing the close time or the note also runs CalcularTotal, though neither enters the
        /// sums. The call only refreshes the totals and difference notices.
        /// </summary>
        public DateTime DataHoraFechamento
        {
            get { return GetProperty(() => DataHoraFechamento); }
            set { SetProperty(() => DataHoraFechamento, value, CalcularTotal); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value, CalcularTotal); }
        }

        /// <summary>
        /// Set only by CalcularTotal. Its setter raises the change notice for the view.
        /// </summary>
        public decimal TotalGeral
        {
            get { return GetProperty(() => TotalGeral); }
            set { SetProperty(() => TotalGeral, value); }
        }

        /// <summary>
        /// The sum of the twelve differences, set only by CalcularTotal. A positive value means
        /// more was counted than recorded.
        /// </summary>
        public decimal TotalDiferenca
        {
            get { return GetProperty(() => TotalDiferenca); }
            set { SetProperty(() => TotalDiferenca, value); }
        }

        /// <summary>
        /// ObterDto returns what Dto holds, and both title methods return an empty string.
        /// </summary>
        public TurnoDto ObterDto() => Dto;

        public string ToTituloLista() => string.Empty;

        /// <summary>
        /// Each call builds a new form around the same Dto. That form in turn creates a new
        /// TurnoConferenciaFechamentoViewModel for its tab.
        /// </summary>
        public IFormulario CriarFormulario()
            => new TurnoConferenciaFechamentoFormulario(Dto);

        public string ToTituloFicha() => string.Empty;
    }
}
