/*
 * Dialog data context that splits a decimal time into hour, minute and second fields through
 * CalculoTempo at construction. It exposes them as bindable properties for editing, and ObterTempo
 * turns the current fields back into a decimal.
 */
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Informar um valor nos campos de um determinado tempo, para calcular o resultado em decimal do tempo
    /// </summary>
    public class HoraMinutoSegundoDataContext : DialogoDataContext
    {
        public HoraMinutoSegundoDataContext(string mensagem, string titulo, string tituloCampo, decimal tempo) : base(mensagem, false, HorizontalAlignment.Center, true)
        {
            Titulo = titulo;
            TituloCampo = tituloCampo;
            var calculoTempo = new CalculoTempo(tempo);
            Hora = calculoTempo.Hora;
            Minuto = calculoTempo.Minuto;
            Segundo = calculoTempo.Segundo;
        }

        /// <summary>
        /// Getter-only, so the title is fixed once by the constructor.
        /// </summary>
        public override string Titulo { get; }

        public string TituloCampo { get; set; }

        public int Hora
        {
            get { return GetProperty(() => Hora); }
            set { SetProperty(() => Hora, value); }
        }

        public int Minuto
        {
            get { return GetProperty(() => Minuto); }
            set { SetProperty(() => Minuto, value); }
        }

        public int Segundo
        {
            get { return GetProperty(() => Segundo); }
            set { SetProperty(() => Segundo, value); }
        }

        /// <summary>
        /// Recomputed from the current fields on every call; how hours, minutes and seconds map to
        /// the decimal is decided by CalculoTempo.
        /// </summary>
        public decimal ObterTempo()
        {
            return new CalculoTempo(Hora, Minuto, Segundo).TempoDecimal;
        }
    }
}
