/*
 * Holds the state of a dialog that asks for two date-times, each with its own field caption, under
 * a title fixed at construction. The constructor seeds both values, which are then read and
 * written through GetProperty/SetProperty while the dialog is bound. ObterTempo reads their
 * current values into a HorariosCheckInCheckOut.
 */
using System;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class HoraMinutoDataContext : DialogoDataContext
    {
        public HoraMinutoDataContext(string mensagem,
            string tituloDialogo,
            string tituloCampoData1,
            string tituloCampoData2,
            DateTime dataHora1,
            DateTime dataHora2)
            : base(mensagem, false, HorizontalAlignment.Center, true)
        {
            Titulo = tituloDialogo;
            TituloCampoData1 = tituloCampoData1;
            TituloCampoData2 = tituloCampoData2;
            DataHora1 = dataHora1;
            DataHora2 = dataHora2;
        }

        public override string Titulo { get; }
        public string TituloCampoData1 { get; }
        public string TituloCampoData2 { get; }
        public DateTime DataHora1
        {
            get { return GetProperty(() => DataHora1); }
            set { SetProperty(() => DataHora1, value); }
        }
        public DateTime DataHora2
        {
            get { return GetProperty(() => DataHora2); }
            set { SetProperty(() => DataHora2, value); }
        }

        /// <summary>
        /// Reads the values at call time, so it reflects any edits made in the dialog; DataHora1 is
        /// passed first and DataHora2 second.
        /// </summary>
        public HorariosCheckInCheckOut ObterTempo()
        {
            return new HorariosCheckInCheckOut(DataHora1, DataHora2);
        }
    }
}
