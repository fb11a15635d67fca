/*
 * Holds an integer value with lower and upper bounds and exposes it back as an InteiroDto without
 * a title.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class InteiroSemTituloViewModel : TipoViewModelBase
    {
        public int Minimo
        {
            get { return GetProperty(() => Minimo); }
            set { SetProperty(() => Minimo, value); }
        }

        public int Maximo
        {
            get { return GetProperty(() => Maximo); }
            set { SetProperty(() => Maximo, value); }
        }

        public int Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public InteiroDto Dto
        {
            // A new InteiroDto is created on every read and carries Valor only.
            get { return new InteiroDto() { Valor = Valor }; }
        }

        /// <summary>
        /// Defaults allow 0 to int.MaxValue; the constructor stores the bounds and copies dto.Valor
        /// unchanged.
        /// </summary>
        public InteiroSemTituloViewModel(InteiroDto dto, int minimo = 0, int maximo = int.MaxValue) : base(dto)
        {
            Minimo = minimo;
            Maximo = maximo;
            Valor = dto.Valor;
        }
    }
}
