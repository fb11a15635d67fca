/*
 * Plain value holder that Jornada keeps in its Bicos sequence. It carries a text Combustivel,
 * three integer numbers, an ObjectId reference and two decimal readings, EncerranteInicial and
 * EncerranteFinal. Values are set once through the full constructor, or left at their defaults by
 * the empty one. Protected setters stop outside code from changing them afterwards.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas
{
    public class BicoJornada
    {
        private string _combustivel;
        private int _numeroTanque;
        private int _numeroBomba;
        private ObjectId _bicoReferencia;
        private int _numero;
        private decimal _encerranteInicial;
        private decimal _encerranteFinal;

        /// <summary>
        /// Copies every argument as given. Nothing checks that EncerranteFinal is at least
        /// EncerranteInicial, so EncerranteFinal minus EncerranteInicial can come out negative, for
        /// example 1400 - 1500.25 = -100.25.
        /// </summary>
        public BicoJornada(string combustivel, int numeroTanque, int numeroBomba, ObjectId bicoReferencia, int numero, decimal encerranteInicial, decimal encerranteFinal)
        {
            Combustivel = combustivel;
            NumeroTanque = numeroTanque;
            NumeroBomba = numeroBomba;
            BicoReferencia = bicoReferencia;
            Numero = numero;
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
        }

        public virtual string Combustivel
        {
            get { return _combustivel; }
            protected set { _combustivel = value; }
        }

        public virtual int NumeroTanque
        {
            get { return _numeroTanque; }
            protected set { _numeroTanque = value; }
        }

        public virtual int NumeroBomba
        {
            get { return _numeroBomba; }
            protected set { _numeroBomba = value; }
        }

        public virtual ObjectId BicoReferencia
        {
            get { return _bicoReferencia; }
            protected set { _bicoReferencia = value; }
        }

        public virtual int Numero
        {
            get { return _numero; }
            protected set { _numero = value; }
        }

        public virtual decimal EncerranteInicial
        {
            get { return _encerranteInicial; }
            protected set { _encerranteInicial = value; }
        }

        public virtual decimal EncerranteFinal
        {
            get { return _encerranteFinal; }
            protected set { _encerranteFinal = value; }
        }

        /// <summary>
        /// Leaves BicoReferencia as ObjectId.Empty, the numbers and readings at 0 and Combustivel
        /// null.
        /// </summary>
        public BicoJornada()
        {
        }
    }
}
