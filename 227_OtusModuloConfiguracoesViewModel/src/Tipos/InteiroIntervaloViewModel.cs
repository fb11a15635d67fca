/*
 * Extends the integer field with minimum and maximum bounds and an observation text.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class InteiroIntervaloViewModel : InteiroViewModel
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
        
        /// <summary>
        /// The bounds are stored as given, with no check that minimo is below maximo or that the
        /// value lies between them.
        /// </summary>
        public InteiroIntervaloViewModel(InteiroDto dto, int minimo, int maximo, string observacao = "") : base(dto, "")
        {
            Minimo = minimo;
            Maximo = maximo;
            Observacao = observacao;
        }
    }
}
