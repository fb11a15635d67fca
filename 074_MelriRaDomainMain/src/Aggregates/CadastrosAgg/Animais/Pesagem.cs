/*
 * Holds one weighing record: weight, date, note and user, set by the four-argument constructor and
 * afterwards changeable only within this class or subclasses.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class Pesagem
    {
        /// <summary>
        /// Leaves every property at its default: zero weight, DateTime.MinValue and null strings.
        /// </summary>
        public Pesagem()
        {
        }

        public Pesagem(decimal peso, DateTime dataPesagem, string observacao, string usuario)
        {
            Peso = peso;
            DataPesagem = dataPesagem;
            Observacao = observacao;
            Usuario = usuario;
        }
        public virtual Decimal Peso { get; protected set; }

        public virtual DateTime DataPesagem { get; protected set; }

        public virtual String Observacao { get; protected set; }

        public virtual String Usuario { get; protected set; }
    }
}
