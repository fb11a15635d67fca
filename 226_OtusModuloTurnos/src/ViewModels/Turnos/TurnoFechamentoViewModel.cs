/*
 * Edits the closing figures of a shift. ProjectedAsViewModel loads the DTO's Fechamento values
 * into bindable totals and creates a banknote and coin counter, whose total-changed event feeds
 * TotalEspecie. Each total setter recomputes TotalGeral when its value changes. AtualizarDto
 * replaces the DTO's Fechamento with a new object built from the current values. Dispose detaches
 * the counter's event, and the counter exists only after projection.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Turnos.ViewModels.Turnos
{
    public class TurnoFechamentoViewModel : ViewModelDtoBase<TurnoDto>, IViewModelPrincipal
    {
        public TurnoFechamentoViewModel()
        {
        }

        public TurnoFechamentoViewModel(TurnoDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            // A closed shift shows its stored closing time, while an open one proposes the current
            // local time. Dto.Fechamento is read here and below without a null check, so
            // projection expects it to be present.
            DataHoraFechamento = Dto.TurnoFechado ? Dto.Fechamento.DataHoraFechamento : DateTime.Now;

            // The counter starts with the stored cash total but with every count at zero, so the
            // first count entered replaces that total with the counted sum alone.
            ContagemDeCedulasMoedas = new ContagemDeCedulasMoedas
            {
                TotalEspecie = Dto.Fechamento.TotalEspecie
            };

            ContagemDeCedulasMoedas.AtualizouTotalEspecieEvent += ContagemDeCedulasMoedasOnAtualizouTotalEspecieEvent;

            // Each assignment that changes a value fires CalcularTotal, so TotalGeral equals the
            // sum of the loaded totals when projection ends. If every loaded total is zero,
            // TotalGeral stays at its default of 0.
            TotalEspecie = Dto.Fechamento.TotalEspecie;
            TotalCheque = Dto.Fechamento.TotalCheque;
            TotalCartao = Dto.Fechamento.TotalCartao;
            TotalVale = Dto.Fechamento.TotalVale;
            TotalValePresente = Dto.Fechamento.TotalValePresente;
            TotalCreditoLoja = Dto.Fechamento.TotalCreditoLoja;
            TotalCarteirasDigitais = Dto.Fechamento.TotalCarteirasDigitais;
            TotalOutrasEspecies = Dto.Fechamento.TotalOutrasEspecies;
            TotalDepositoBancario = Dto.Fechamento.TotalDepositoBancario;
            TotalTed = Dto.Fechamento.TotalTed;
            TotalDoc = Dto.Fechamento.TotalDoc;
            TotalPrazo = Dto.Fechamento.TotalPrazo;
            Observacao = Dto.Fechamento.Observacao;
        }

        /// <summary>
        /// The base update runs first. Fechamento is then replaced by a new FechamentoDto, so a
        /// previous Fechamento instance held elsewhere no longer belongs to the DTO. TotalGeral is
        /// not written; it is summed again from the parts on the next projection.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            base.AtualizarDto(ref dto);

            (dto as TurnoDto).Fechamento = new FechamentoDto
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
                Observacao = Observacao
            };
        }

        /// <summary>
        /// CalcularTotal is called explicitly because the TotalEspecie setter recomputes only on a
        /// change. When the counted sum equals the current TotalEspecie, the grand total is still
        /// refreshed.
        /// </summary>
        private void ContagemDeCedulasMoedasOnAtualizouTotalEspecieEvent(object sender, decimal valor)
        {
            TotalEspecie = valor;

            CalcularTotal();
        }

        /// <summary>
        /// Example: TotalEspecie 150.00, TotalCartao 80.50 and TotalPrazo 19.50, with the rest
        /// zero, give TotalGeral 250.00.
        /// </summary>
        private void CalcularTotal()
        {
            TotalGeral = TotalEspecie + TotalCheque + TotalCartao + TotalVale + TotalValePresente + TotalCreditoLoja +
                         TotalCarteirasDigitais + TotalOutrasEspecies + TotalDepositoBancario + TotalTed + TotalDoc +
                         TotalPrazo;
        }

        public ContagemDeCedulasMoedas ContagemDeCedulasMoedas
        {
            get { return GetProperty(() => ContagemDeCedulasMoedas); }
            set { SetProperty(() => ContagemDeCedulasMoedas, value); }
        }

        public decimal TotalEspecie
        {
            get { return GetProperty(() => TotalEspecie); }
            set { SetProperty(() => TotalEspecie, value, CalcularTotal); }
        }
         
        public decimal TotalCheque
        {
            get { return GetProperty(() => TotalCheque); }
            set { SetProperty(() => TotalCheque, value, CalcularTotal); }
        }

        public decimal TotalCartao
        {
            get { return GetProperty(() => TotalCartao); }
            set { SetProperty(() => TotalCartao, value, CalcularTotal); }
        }

        public decimal TotalVale
        {
            get { return GetProperty(() => TotalVale); }
            set { SetProperty(() => TotalVale, value, CalcularTotal); }
        }

        public decimal TotalValePresente
        {
            get { return GetProperty(() => TotalValePresente); }
            set { SetProperty(() => TotalValePresente, value, CalcularTotal); }
        }

        public decimal TotalCreditoLoja
        {
            get { return GetProperty(() => TotalCreditoLoja); }
            set { SetProperty(() => TotalCreditoLoja, value, CalcularTotal); }
        }

        public decimal TotalCarteirasDigitais
        {
            get { return GetProperty(() => TotalCarteirasDigitais); }
            set { SetProperty(() => TotalCarteirasDigitais, value, CalcularTotal); }
        }

        public decimal TotalOutrasEspecies
        {
            get { return GetProperty(() => TotalOutrasEspecies); }
            set { SetProperty(() => TotalOutrasEspecies, value, CalcularTotal); }
        }

        public decimal TotalDepositoBancario
        {
            get { return GetProperty(() => TotalDepositoBancario); }
            set { SetProperty(() => TotalDepositoBancario, value, CalcularTotal); }
        }

        public decimal TotalTed
        {
            get { return GetProperty(() => TotalTed); }
            set { SetProperty(() => TotalTed, value, CalcularTotal); }
        }

        public decimal TotalDoc
        {
            get { return GetProperty(() => TotalDoc); }
            set { SetProperty(() => TotalDoc, value, CalcularTotal); }
        }

        public decimal TotalPrazo
        {
            get { return GetProperty(() => TotalPrazo); }
            set { SetProperty(() => TotalPrazo, value, CalcularTotal); }
        }

        /// <summary>
        /// Read fresh on every get and raises no change notice, so bindings see a new permission
        /// state only when they read again.
        /// </summary>
        public bool PermitirAlterarDataHoraAberturaFechamentoTurno
        {
            get
            {
                return
                    DadosSistema.VerificarPermissao<Turno, PermitirAlterarDataHoraAberturaFechamentoTurno>();
            }
        }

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

        public decimal TotalGeral
        {
            get { return GetProperty(() => TotalGeral); }
            set { SetProperty(() => TotalGeral, value); }
        }

        /// <summary>
        /// Removing the handler drops the counter's reference to this view model, so a counter kept
        /// alive elsewhere stops updating a disposed instance.
        /// </summary>
        public override void Dispose()
        {
            ContagemDeCedulasMoedas.AtualizouTotalEspecieEvent -= ContagemDeCedulasMoedasOnAtualizouTotalEspecieEvent;

            base.Dispose();
        }

        /// <summary>
        /// Returns the held DTO reference itself, so a caller's edits reach this view model's Dto.
        /// </summary>
        public TurnoDto ObterDto()
        {
            return Dto;
        }

        /// <summary>
        /// Empty title: this view model supplies no list or record heading of its own.
        /// </summary>
        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            return new TurnoFechamentoFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return string.Empty;
        }
    }
}
