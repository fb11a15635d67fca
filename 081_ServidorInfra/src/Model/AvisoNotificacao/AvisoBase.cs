/*
 * Base notice model holding a message, an overridable colour string, a clock-read timestamp and an
 * hour-visibility flag.
 */
using System;
using System.Windows;

namespace Servidor.Infra.Model.AvisoNotificacao
{
    public class AvisoBase
    {
        public virtual string Cor { get; set; }
        public string Mensagem { get; set; }
        /// <summary>
        /// Computed on every read from the local clock, so two reads of one notice differ.
        /// </summary>
        public DateTime DataHora => DateTime.Now;
        public virtual Visibility MostrarHora => Visibility.Visible;
    }
}
