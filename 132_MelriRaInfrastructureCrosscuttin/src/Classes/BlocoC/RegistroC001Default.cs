/*
 * Builds the opening record of block C. It keeps one list per child record type (C100, C300, C350,
 * C400, C500, C800, C860), with a factory and an add method for each, and writes its own line
 * through Layout. Contador adds every child's count to the base count, and IND_MOV is worked out
 * from that total, so Layout should run only after all children have been added. The C100 and C500
 * factories are virtual, so version subclasses can return newer concrete records while the lists
 * keep the interface types.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    public class RegistroC001Default : Registro, IRegistroC001
    {
        /// <summary>
        /// Starts every child list empty, so the add methods can append at once and the children
        /// add nothing to Contador until records are added.
        /// </summary>
        public RegistroC001Default()
        {
            this.RegistroC100 = new List<IRegistroC100>();
            this.RegistroC300 = new List<IRegistroC300>();
            this.RegistroC350 = new List<IRegistroC350>();
            this.RegistroC400 = new List<IRegistroC400>();
            this.RegistroC500 = new List<IRegistroC500>();
            this.RegistroC800 = new List<IRegistroC800>();
            this.RegistroC860 = new List<IRegistroC860>();
        }

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override string REG => "C001";

        /// <summary>
        /// Computed on every read rather than stored: a total above 1 means something beyond a
        /// count of one was found. For example, if base.Contador is 1 and one C100 reports 3, the
        /// total is 4 and gives BlocoComDadosInformados; with no children and a base count of 1 it
        /// gives BlocoSemDadosInformados.
        /// </summary>
        public IndicadorDeMovimento IND_MOV
        {
            get
            {
                if (this.Contador > 1)
                    return IndicadorDeMovimento.BlocoComDadosInformados;

                return IndicadorDeMovimento.BlocoSemDadosInformados;
            }
        }

        #region C100
        public List<IRegistroC100> RegistroC100 { get; set; }

        /// <summary>
        /// Virtual so a version subclass can return a different C100 implementation; the new record
        /// is not put in the list, so AdicionarRegistroC100 must still be called.
        /// </summary>
        public virtual IRegistroC100 CriarRegistroC100()
        {
            return new RegistroC100Default();
        }

        public void AdicionarRegistroC100(IRegistroC100 registroC100)
        {
            this.RegistroC100.Add(registroC100);
        }

        /// <summary>
        /// Appends the items in sequence order; AddRange throws ArgumentNullException if the
        /// sequence itself is null.
        /// </summary>
        public void AdicionarRegistroC100(IEnumerable<IRegistroC100> registrosC100)
        {
            this.RegistroC100.AddRange(registrosC100);
        }
        #endregion

        #region C300
        public List<IRegistroC300> RegistroC300 { get; set; }

        /// <summary>
        /// Not virtual, unlike the C100 and C500 factories, so subclasses cannot change the C300
        /// type returned here.
        /// </summary>
        public IRegistroC300 CriarRegistroC300()
        {
            return new RegistroC300Default();
        }

        public void AdicionarRegistroC300(IRegistroC300 registroC300)
        {
            this.RegistroC300.Add(registroC300);
        }
        #endregion

        #region C350
        public List<IRegistroC350> RegistroC350 { get; set; }

        public IRegistroC350 CriarRegistroC350()
        {
            return new RegistroC350Default();
        }

        public void AdicionarRegistroC350(IRegistroC350 registroC350)
        {
            this.RegistroC350.Add(registroC350);
        }
        #endregion

        #region C400
        public List<IRegistroC400> RegistroC400 { get; set; }

        public IRegistroC400 CriarRegistroC400()
        {
            return new RegistroC400Default();
        }
        public void AdicionarRegistroC400(IRegistroC400 registroC400)
        {
            this.RegistroC400.Add(registroC400);
        }
        #endregion

        #region C500
        public List<IRegistroC500> RegistroC500 { get; set; }

        /// <summary>
        /// Virtual like CriarRegistroC100; the Versao014 and Versao016 subclasses override it.
        /// </summary>
        public virtual IRegistroC500 CriarRegistroC500()
        {
            return new RegistroC500Default();
        }

        public void AdicionarRegistroC500(IRegistroC500 registroC500)
        {
            this.RegistroC500.Add(registroC500);
        }
        #endregion

        #region C800
        public List<IRegistroC800> RegistroC800 { get; set; }

        public IRegistroC800 CriarRegistroC800()
        {
            return new RegistroC800Default();
        }

        public void AdicionarRegistroC800(IRegistroC800 registroC800)
        {
            this.RegistroC800.Add(registroC800);
        }
        #endregion

        #region C860
        public List<IRegistroC860> RegistroC860 { get; set; }

        public IRegistroC860 CriarRegistroC860()
        {
            return new RegistroC860Default();
        }

        public void AdicionarRegistroC860(IRegistroC860 registroC860)
        {
            this.RegistroC860.Add(registroC860);
        }
        #endregion

        #region Layout
        /// <summary>
        /// Joins the padded REG code, the numeric value of IND_MOV formatted to one position and
        /// the field delimiter, then trims surrounding whitespace. Because IND_MOV reads Contador,
        /// the output depends on which children are already in the lists.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    REG.FormatarAlfanumericoSpedFiscal(4, true, true) +
                    ((int)IND_MOV).ToString(CultureInfo.InvariantCulture).FormatarAlfanumericoSpedFiscal(1, true, true) +
                    Formatos.Delimitador
                    ).Trim();
        }
        #endregion

        public override int Contador
        {
            get
            {
                // The null-conditional with ?? 0 makes a list set to null through its setter count
                // as 0 instead of throwing; otherwise each child's own Contador is added.
                return base.Contador +
                    (RegistroC100?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC300?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC350?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC400?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC500?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC800?.Sum(r => r.Contador) ?? 0) +
                    (RegistroC860?.Sum(r => r.Contador) ?? 0);
            }
        }
    }
}
