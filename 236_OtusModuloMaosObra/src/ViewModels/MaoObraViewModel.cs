/*
 * View model for the labour data. It holds four inputs (hours, minutes, paid rest days and the
 * unproductive-hours percentage) and six derived totals. Each input setter reruns Calcular, which
 * passes the inputs and the DTO's employee count to CalculoMaoObraDireta and copies its results
 * into the totals. ProjectedAsViewModel loads the inputs from the DTO and AtualizarDto writes them
 * back, but the totals are never written to the DTO. As the principal view model, it also creates
 * its own form and supplies the list and form titles.
 */
namespace Otus.Modulo.MaosObra.ViewModels
{
    using System.ComponentModel.DataAnnotations;
    using MelriRa.Application.Main.Dto.Industrias.MaosObra;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.Models.DadosSistema;
    using Otus.Infraestrutura.ViewModels;

    public class MaoObraViewModel : ViewModelDtoBase<MaoObraDto>, IViewModelPrincipal
    {
        public MaoObraViewModel()
        {
        }

        public MaoObraViewModel(MaoObraDto dto) : base(dto)
        {
        }

        #region PROPRIEDADES ENCAPSULADAS

        public decimal PercentualHorasImprodutivas
        {
            get { return GetProperty(() => PercentualHorasImprodutivas); }
            // SetProperty is given Calcular as its callback, so changing any of the four inputs
            // recomputes all six totals; the total properties below have no callback.
            set { SetProperty(() => PercentualHorasImprodutivas, value, Calcular); }
        }
        public int DiasDescansoRemunerado
        {
            get { return GetProperty(() => DiasDescansoRemunerado); }
            set { SetProperty(() => DiasDescansoRemunerado, value, Calcular); }
        }
        /// <summary>
        /// Validation limits Hora to 0–23, and Minuto below to 0–59, so a value such as 24 is
        /// flagged with the message shown.
        /// </summary>
        [Range(0, 23, ErrorMessage = "O campo 'Hora' é obrigatório.")]
        public int Hora
        {
            get { return GetProperty(() => Hora); }
            set { SetProperty(() => Hora, value, Calcular); }
        }
        [Range(0, 59, ErrorMessage = "O campo 'Minuto' é obrigatório.")]
        public int Minuto
        {
            get { return GetProperty(() => Minuto); }
            set { SetProperty(() => Minuto, value, Calcular); }
        }
        public decimal TotalHoras
        {
            get { return GetProperty(() => TotalHoras); }
            set { SetProperty(() => TotalHoras, value); }
        }
        public decimal TotalHorasDescanso
        {
            get { return GetProperty(() => TotalHorasDescanso); }
            set { SetProperty(() => TotalHorasDescanso, value); }
        }
        public decimal TotalHorasDisponiveis
        {
            get { return GetProperty(() => TotalHorasDisponiveis); }
            set { SetProperty(() => TotalHorasDisponiveis, value); }
        }
        public decimal TotalHorasImprodutivas
        {
            get { return GetProperty(() => TotalHorasImprodutivas); }
            set { SetProperty(() => TotalHorasImprodutivas, value); }
        }
        public decimal TotalHorasProdutivasPorColaborador
        {
            get { return GetProperty(() => TotalHorasProdutivasPorColaborador); }
            set { SetProperty(() => TotalHorasProdutivasPorColaborador, value); }
        }
        public decimal TotalHorasProdutivas
        {
            get { return GetProperty(() => TotalHorasProdutivas); }
            set { SetProperty(() => TotalHorasProdutivas, value); }
        }

        #endregion

        #region METODOS
        
        private void Calcular()
        {
            // Both decimal.Zero arguments are fixed here. Rounding follows the configured number
            // of decimal places for unit values. Dto must be set, because NumeroFuncionarios is
            // read from it.
            var calculo = new CalculoMaoObraDireta(
                     this.Hora,
                     this.Minuto,
                     this.DiasDescansoRemunerado,
                     this.PercentualHorasImprodutivas,
                     this.Dto.NumeroFuncionarios,
                     decimal.Zero,
                     decimal.Zero,
                     ConfiguracaoDto.Geral.CasasDecimaisValorUnitario.Valor);

            TotalHoras = calculo.TotalHorasMensal;
            TotalHorasDescanso = calculo.TotalHorasDescanso;
            TotalHorasDisponiveis = calculo.TotalHorasDisponiveis;
            TotalHorasImprodutivas = calculo.TotalHorasImprodutivas;
            TotalHorasProdutivasPorColaborador = calculo.TotalHorasProdutivasColaborador;
            TotalHorasProdutivas = calculo.TotalHorasProdutivas;
        }

        #endregion
        
        #region IMPLEMENTACOES

        public override void ProjectedAsViewModel()
        {
            // Each assignment goes through a setter with the Calcular callback, so the totals may
            // be recomputed up to four times, with the inputs only partly loaded until Minuto is
            // set last.
            this.PercentualHorasImprodutivas = Dto.PercentualHorasImprodutivas;
            this.DiasDescansoRemunerado = Dto.DiasDescansoRemunerado;
            this.Hora = Dto.Hora;
            this.Minuto = Dto.Minuto;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of another type fails the cast, and the method returns without copying
            // anything.
            var maoObraDto = dto as MaoObraDto;

            if (HelperObject.IsNull(maoObraDto))
                return;

            maoObraDto.PercentualHorasImprodutivas = PercentualHorasImprodutivas;
            maoObraDto.DiasDescansoRemunerado = DiasDescansoRemunerado;
            maoObraDto.Hora = Hora;
            maoObraDto.Minuto = Minuto;
            // The base update runs after the four inputs are copied, with the DTO typed as
            // MaoObraDto.
            base.AtualizarDto(ref maoObraDto);
        }

        public IFormulario CriarFormulario()
        {
            // The new form builds another MaoObraViewModel over the Dto it is given.
            return new MaoObraFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Mão de obra";
        }

        public string ToTituloFicha()
        {
            return "Mão de obra";
        }

        #endregion
    }
}
