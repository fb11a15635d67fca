/*
 * Edit model for the NumeroAgencia, DigitoAgencia, NumeroConta and DigitoConta strings, each
 * required. ProjectedAsViewModel copies them from the held AgenciaDto into the properties.
 * AtualizarDto goes the other way, writing the current values into a ContaDto's Agencia before the
 * base update runs.
 */
namespace Otus.Modulo.Contas.ViewModels
{
    using System.ComponentModel.DataAnnotations;
    using Otus.Infraestrutura.ViewModels;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;

    public class AgenciaViewModel 
        : ViewModelDtoBase<AgenciaDto>
    {
        public AgenciaViewModel()
            : base()
        {
        }
        
        public AgenciaViewModel(AgenciaDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Required with AllowEmptyStrings false fails on null, empty and whitespace-only text,
        /// reporting this message.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número agência' é obrigatório.")]
        public string NumeroAgencia
        {
            get { return GetProperty(() => NumeroAgencia); }
            set { SetProperty(() => NumeroAgencia, value); }
        }
        
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Dígito agência' é obrigatório.")]
        public string DigitoAgencia
        {
            get { return GetProperty(() => DigitoAgencia); }
            set { SetProperty(() => DigitoAgencia, value); }
        }
        
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número conta' é obrigatório.")]
        public string NumeroConta
        {
            get { return GetProperty(() => NumeroConta); }
            set { SetProperty(() => NumeroConta, value); }
        }
        
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Dígito conta' é obrigatório.")]
        public string DigitoConta
        {
            get { return GetProperty(() => DigitoConta); }
            set { SetProperty(() => DigitoConta, value); }
        }

        /// <summary>
        /// Reads from Dto, so it needs the DTO held by the base, as given to the dto constructor.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            NumeroAgencia = Dto.NumeroAgencia;
            DigitoAgencia = Dto.DigitoAgencia;
            NumeroConta = Dto.NumeroConta;
            DigitoConta = Dto.DigitoConta;
        }

        /// <summary>
        /// Only a ContaDto is changed. Any other type or null returns at once, and the base update
        /// is skipped too.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var Conta = dto as ContaDto;

            if (Conta == null)
                return;

            // A new AgenciaDto replaces the old object, so nothing on the old one outside these
            // four fields carries over.
            Conta.Agencia = new AgenciaDto
                                {
                                    NumeroAgencia = NumeroAgencia,
                                    DigitoAgencia = DigitoAgencia,
                                    NumeroConta = NumeroConta,
                                    DigitoConta = DigitoConta
                                };

            // The base update runs only after Agencia is set, and gets Conta typed as ContaDto
            // rather than T.
            base.AtualizarDto(ref Conta);
        }
    }
}
