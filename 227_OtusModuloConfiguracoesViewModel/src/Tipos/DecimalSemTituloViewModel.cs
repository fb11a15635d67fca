/*
 * Holds a decimal value with lower and upper bounds, exposing it back as a DecimalDto that carries
 * no title.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class DecimalSemTituloViewModel : TipoViewModelBase
    {
        public decimal Minimo
        {
            get { return GetProperty(() => Minimo); }
            set { SetProperty(() => Minimo, value); }
        }

        public decimal Maximo
        {
            get { return GetProperty(() => Maximo); }
            set { SetProperty(() => Maximo, value); }
        }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }
        
        public DecimalDto Dto
        {
            // Each read creates a new DecimalDto with only Valor; the bounds are not part of it.
            get { return new DecimalDto() { Valor = Valor }; }
        }

        /// <summary>
        /// Bounds default to 0 and decimal.MaxValue and are only stored, not applied to dto.Valor
        /// here.
        /// </summary>
        public DecimalSemTituloViewModel(DecimalDto dto, decimal minimo = 0, decimal maximo = decimal.MaxValue) : base(dto)
        {
            Minimo = minimo;
            Maximo = maximo;
            Valor = dto.Valor;
        }
    }
}
