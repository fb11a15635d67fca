/*
 * Records one interruption in a schedule as a start, an end, a reason and a duration text, with
 * null rejected on both strings.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    public class InterrupcaoDto
    {
        /// <summary>
        /// Each initializer calls DateTime.Now separately when an instance is built, so the two
        /// defaults are local time and may differ by a few ticks rather than being equal.
        /// </summary>
        public DateTime DataHoraInicial { get; set; } = DateTime.Now;
        public DateTime DataHoraFinal { get; set; } = DateTime.Now;
        private string _Motivo = string.Empty;
        public string Motivo
        {
            get
            {
                return _Motivo;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.InterrupcaoDto::Motivo()' to null.");
                _Motivo = value;
            }
        }

        /// <summary>
        /// Duracao is not derived from the two times; it holds whatever text is set.
        /// </summary>
        private string _Duracao = string.Empty;
        public string Duracao
        {
            get
            {
                return _Duracao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.InterrupcaoDto::Duracao()' to null.");
                _Duracao = value;
            }
        }
    }
}
