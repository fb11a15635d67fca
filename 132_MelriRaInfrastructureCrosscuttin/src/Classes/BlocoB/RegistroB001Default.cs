/*
 * Models the B001 record that opens block B: it owns lists of child records, writes its own line,
 * and reports a line count that rolls up every child. Children are built with a Criar method and
 * only counted after an Adicionar call or, for B470, after assignment to RegistroB470.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class RegistroB001Default : NetFramework.File.Registro, IRegistroB001
    {
        public override string REG => "B001";

        /// <summary>
        /// Derived from Contador, so it switches to data present as soon as child counts push the
        /// total above 1.
        /// </summary>
        public IndicadorDeMovimento IND_DAD => Contador <= 1 ? IndicadorDeMovimento.BlocoSemDadosInformados : IndicadorDeMovimento.BlocoComDadosInformados;


        public List<IRegistroB020> RegistroB020 { get; set; }
        public List<IRegistroB030> RegistroB030 { get; set; }
        
        public List<IRegistroB420> RegistroB420 { get; set; }
        public List<IRegistroB440> RegistroB440 { get; set; }

        /// <summary>
        /// Single optional child, not a list; CriarRegistroB470 does not attach it, so it counts
        /// only once assigned here.
        /// </summary>
        public IRegistroB470 RegistroB470 { get; set; }

        public RegistroB001Default()
        {
            // Lists start empty so the Adicionar methods can add without a null check.
            RegistroB020 = new List<IRegistroB020>();
            RegistroB030 = new List<IRegistroB030>();
            RegistroB420 = new List<IRegistroB420>();
            RegistroB440 = new List<IRegistroB440>();
        }

        /// <summary>
        /// Returns a detached record; nothing is counted or written until it is passed to
        /// AdicionarRegistroB020.
        /// </summary>
        public IRegistroB020 CriarRegistroB020()
        {
            return new RegistroB020Default();
        }

        public void AdicionarRegistroB020(IRegistroB020 registroB020)
        {
            RegistroB020.Add(registroB020);
        }

        public IRegistroB030 CriarRegistroB030()
        {
            return new RegistroB030Default();
        }

        public void AdicionarRegistroB030(IRegistroB030 registroB030)
        {
            RegistroB030.Add(registroB030);
        }

        public IRegistroB420 CriarRegistroB420()
        {
            return new RegistroB420Default();
        }

        public void AdicionarRegistroB420(IRegistroB420 registroB420)
        {
            RegistroB420.Add(registroB420);
        }

        public IRegistroB440 CriarRegistroB440()
        {
            return new RegistroB440Default();
        }

        public void AdicionarRegistroB440(IRegistroB440 registroB440)
        {
            RegistroB440.Add(registroB440);
        }

        public IRegistroB470 CriarRegistroB470()
        {
            return new RegistroB470Default();
        }

        public override string Layout()
        {
            var line = "";
            line += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4);
            // The enum's integer value is written with the invariant culture, and the delimiter
            // follows only this last field.
            line += Formatos.FormatarAlfanumericoSpedFiscal(((int) IND_DAD).ToString(CultureInfo.InvariantCulture), 1) + Formatos.Delimitador;

            return line.Trim();
        }

        /// <summary>
        /// Null checks keep the count working if a list or B470 is set to null through its setter;
        /// each child adds its own Contador, which includes its descendants.
        /// </summary>
        public override int Contador =>
            base.Contador +
            (RegistroB020?.Sum(r => r.Contador) ?? 0) +
            (RegistroB030?.Sum(r => r.Contador) ?? 0) +
            (RegistroB420?.Sum(r => r.Contador) ?? 0) +
            (RegistroB440?.Sum(r => r.Contador) ?? 0) +
            (RegistroB470?.Contador ?? 0);
    }
}
