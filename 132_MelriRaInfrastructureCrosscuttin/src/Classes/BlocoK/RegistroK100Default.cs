/*
 * Models a K100 period record: start and end dates, one list per child record type, factory
 * methods that build child instances, and add methods that attach them. Callers create a child
 * with a Criar method, fill it in, then pass it to the matching Adicionar method; creating a child
 * alone attaches nothing. Some child lists start null, and their add methods quietly skip, so
 * which children are kept depends on which versioned subclass was built. Layout renders only this
 * record's own line, while Contador walks every child list so the total covers this record plus
 * all its children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    public class RegistroK100Default : Registro, IRegistroK100
    {
        /// <summary>
        /// Only the K200, K220, K230 and K250 lists are created here; K210 and K260 through K300
        /// stay null unless a subclass constructor such as RegistroK100Versao011 or
        /// RegistroK100Versao013 creates them.
        /// </summary>
        public RegistroK100Default()
        {
            RegistroK200 = new List<IRegistroK200>();
            RegistroK220 = new List<IRegistroK220>();
            RegistroK230 = new List<IRegistroK230>();
            RegistroK250 = new List<IRegistroK250>();
        }

        public override string REG
        {
            get { return "K100"; }
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public DateTime DT_INI { get; set; }

        public DateTime DT_FIN { get; set; }

        /// <summary>
        /// The lists have public setters; the unguarded add methods for K200, K220, K230 and K250
        /// call Add or AddRange directly and throw NullReferenceException if their list has been
        /// set to null.
        /// </summary>
        public List<IRegistroK200> RegistroK200 { get; set; }

        public List<IRegistroK210> RegistroK210 { get; set; }

        public List<IRegistroK220> RegistroK220 { get; set; }

        public List<IRegistroK230> RegistroK230 { get; set; }

        public List<IRegistroK250> RegistroK250 { get; set; }

        public List<IRegistroK260> RegistroK260 { get; set; }

        public List<IRegistroK270> RegistroK270 { get; set; }

        public List<IRegistroK280> RegistroK280 { get; set; }

        public List<IRegistroK290> RegistroK290 { get; set; }

        public List<IRegistroK300> RegistroK300 { get; set; }

        /// <summary>
        /// Returns a new, unattached child; it reaches the list only when passed to
        /// AdicionarRegistroK200.
        /// </summary>
        public IRegistroK200 CriarRegistroK200()
        {
            return new RegistroK200Default();
        }

        public void AdicionarRegistroK200(IRegistroK200 registroK200)
        {
            this.RegistroK200.Add(registroK200);
        }

        public void AdicionarRegistroK200(IEnumerable<IRegistroK200> registrosK200)
        {
            this.RegistroK200.AddRange(registrosK200);
        }

        /// <summary>
        /// Virtual so a subclass can supply a different K210 implementation; the result is not
        /// attached until passed to AdicionarRegistroK210.
        /// </summary>
        public virtual IRegistroK210 CriarRegistroK210()
        {
            return new RegistroK210Default();
        }

        /// <summary>
        /// When RegistroK210 is null, as on a plain RegistroK100Default, the method returns and the
        /// record is dropped without an error.
        /// </summary>
        public void AdicionarRegistroK210(IRegistroK210 registroK210)
        {
            if (HelperObject.IsNull(this.RegistroK210)) return;

            this.RegistroK210.Add(registroK210);
        }

        /// <summary>
        /// RegistroK100Versao012 overrides this to return RegistroK220Versao012; like the other
        /// factories, it does not add the result to any list.
        /// </summary>
        public virtual IRegistroK220 CriarRegistroK220()
        {
            return new RegistroK220Default();
        }

        public void AdicionarRegistroK220(IRegistroK220 registroK220)
        {
            this.RegistroK220.Add(registroK220);
        }

        public void AdicionarRegistroK220(IEnumerable<IRegistroK220> registrosK220)
        {
            this.RegistroK220.AddRange(registrosK220);
        }

        public IRegistroK230 CriarRegistroK230()
        {
            return new RegistroK230Default();
        }

        public void AdicionarRegistroK230(IRegistroK230 registroK230)
        {
            this.RegistroK230.Add(registroK230);
        }

        public void AdicionarRegistroK230(IEnumerable<IRegistroK230> registrosK230)
        {
            this.RegistroK230.AddRange(registrosK230);
        }

        public IRegistroK250 CriarRegistroK250()
        {
            return new RegistroK250Default();
        }

        public void AdicionarRegistroK250(IRegistroK250 registroK250)
        {
            this.RegistroK250.Add(registroK250);
        }

        public void AdicionarRegistroK250(IEnumerable<IRegistroK250> registrosK250)
        {
            this.RegistroK250.AddRange(registrosK250);
        }

        public IRegistroK260 CriarRegistroK260()
        {
            return new RegistroK260Default();
        }

        /// <summary>
        /// Same null guard as K210: without a K260 list the call does nothing, so callers get no
        /// signal that the record was discarded.
        /// </summary>
        public void AdicionarRegistroK260(IRegistroK260 registroK260)
        {
            if (HelperObject.IsNull(this.RegistroK260)) return;

            this.RegistroK260.Add(registroK260);
        }

        /// <summary>
        /// The whole sequence is skipped when the list is null; if the list exists, List.AddRange
        /// throws ArgumentNullException when registrosK260 itself is null.
        /// </summary>
        public void AdicionarRegistroK260(IEnumerable<IRegistroK260> registrosK260)
        {
            if (HelperObject.IsNull(this.RegistroK260)) return;

            this.RegistroK260.AddRange(registrosK260);
        }

        public IRegistroK270 CriarRegistroK270()
        {
            return new RegistroK270Default();
        }

        public void AdicionarRegistroK270(IRegistroK270 registroK270)
        {
            if (HelperObject.IsNull(this.RegistroK270)) return;

            this.RegistroK270.Add(registroK270);
        }

        public void AdicionarRegistroK270(IEnumerable<IRegistroK270> registrosK270)
        {
            if (HelperObject.IsNull(this.RegistroK270)) return;

            this.RegistroK270.AddRange(registrosK270);
        }

        public IRegistroK280 CriarRegistroK280()
        {
            return new RegistroK280Default();
        }

        public void AdicionarRegistroK280(IRegistroK280 registroK280)
        {
            if (HelperObject.IsNull(this.RegistroK280)) return;

            this.RegistroK280.Add(registroK280);
        }

        public void AdicionarRegistroK280(IEnumerable<IRegistroK280> registrosK280)
        {
            if (HelperObject.IsNull(this.RegistroK280)) return;

            this.RegistroK280.AddRange(registrosK280);
        }

        public IRegistroK290 CriarRegistroK290()
        {
            return new RegistroK290Default();
        }

        /// <summary>
        /// Among the shown classes, only RegistroK100Versao013 creates the K290 and K300 lists, so
        /// on the default, Versao011 and Versao012 types these add calls do nothing.
        /// </summary>
        public void AdicionarRegistroK290(IRegistroK290 registroK290)
        {
            if (HelperObject.IsNull(this.RegistroK290)) return;

            this.RegistroK290.Add(registroK290);
        }

        public void AdicionarRegistroK290(IEnumerable<IRegistroK290> registrosK290)
        {
            if (HelperObject.IsNull(this.RegistroK290)) return;

            this.RegistroK290.AddRange(registrosK290);
        }
        
        public IRegistroK300 CriarRegistroK300()
        {
            return new RegistroK300Default();
        }

        public void AdicionarRegistroK300(IRegistroK300 registroK300)
        {
            if (HelperObject.IsNull(this.RegistroK300)) return;

            this.RegistroK300.Add(registroK300);
        }

        public void AdicionarRegistroK300(IEnumerable<IRegistroK300> registrosK300)
        {
            if (HelperObject.IsNull(this.RegistroK300)) return;

            this.RegistroK300.AddRange(registrosK300);
        }

        /// <summary>
        /// Fields are appended in a fixed order (REG, DT_INI, DT_FIN, then the closing delimiter)
        /// and the result is trimmed before it is returned; child records are not part of this
        /// string.
        /// </summary>
        public override string Layout()
        {
            var layout = Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            layout += Formatos.FormatarDataSpedFiscal(DT_INI);
            layout += Formatos.FormatarDataSpedFiscal(DT_FIN);
            layout += Formatos.Delimitador;
            return layout.Trim();
        }

        /// <summary>
        /// Starts from this record's own count from Registro and adds the Contador of every child
        /// in every list; a null list adds 0 through the ?. and ?? operators. For example, two K200
        /// children reporting 1 each and one K210 child reporting 3 add 5 to base.Contador, and
        /// null K290 and K300 lists add nothing.
        /// </summary>
        public override int Contador
        {
            get
            {
                return
                    base.Contador + 
                    (this.RegistroK200?.Sum(r => r.Contador) ?? 0) + 
                    (this.RegistroK210?.Sum(r => r.Contador) ?? 0) + 
                    (this.RegistroK220?.Sum(r => r.Contador) ?? 0) + 
                    (this.RegistroK230?.Sum(r => r.Contador) ?? 0) + 
                    (this.RegistroK250?.Sum(r => r.Contador) ?? 0) +
                    (this.RegistroK260?.Sum(r => r.Contador) ?? 0) +
                    (this.RegistroK270?.Sum(r => r.Contador) ?? 0) + 
                    (this.RegistroK280?.Sum(r => r.Contador) ?? 0) + 
                    (this.RegistroK290?.Sum(r => r.Contador) ?? 0) + 
                    (this.RegistroK300?.Sum(r => r.Contador) ?? 0);
            }
        }
    }
}
