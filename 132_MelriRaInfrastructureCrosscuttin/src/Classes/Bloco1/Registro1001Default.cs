/*
 * Models the opening record of block 1 and the children beneath it: one optional Registro1010 and
 * seven lists for the 1100 through 1900 records. The constructor creates each list empty. Callers
 * get a detached child from a Criar method and attach it with the matching Adicionar method, while
 * Registro1010 is created and attached in one step. Contador totals this record and all its
 * children, and IND_MOV and Layout derive the written line from that total, so children must be in
 * place before the line is produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1001Default : Registro, IRegistro1001
    {
        /// <summary>
        /// Starting every list empty lets the Adicionar methods and Contador work on a fresh
        /// instance without null checks. A setter can still replace any list later.
        /// </summary>
        public Registro1001Default()
        {
            Registro1100 = new List<IRegistro1100>();
            Registro1300 = new List<IRegistro1300>();
            Registro1350 = new List<IRegistro1350>();
            Registro1400 = new List<IRegistro1400>();
            Registro1600 = new List<IRegistro1600>();
            Registro1601 = new List<IRegistro1601>();
            Registro1900 = new List<IRegistro1900>();
        }

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override String REG { get; } = "1001";

        /// <summary>
        /// Computed from Contador on each read, not stored. If base.Contador gives 1 for this
        /// record's own line, an empty block totals 1 and yields BlocoSemDadosInformados, while a
        /// single child brings the total to 2 and yields BlocoComDadosInformados.
        /// </summary>
        public virtual IndicadorDeMovimento IND_MOV
        {
            get { return Contador > 1 ? IndicadorDeMovimento.BlocoComDadosInformados : IndicadorDeMovimento.BlocoSemDadosInformados; }
        }

        public IRegistro1010 Registro1010 { get; set; }
        /// <summary>
        /// Unlike the list children, Registro1010 is assigned here rather than returned, and
        /// calling this again replaces the earlier instance. Versioned subclasses override this
        /// method to supply their own 1010 type.
        /// </summary>
        public virtual void CriarRegistro1010()
        {
            Registro1010 = new Registro1010Default();
        }

        public virtual List<IRegistro1100> Registro1100 { get; set; }

        /// <summary>
        /// Returns a detached instance that is neither counted nor written until it is passed to
        /// AdicionarRegistro1100. The other list Criar methods follow the same pattern.
        /// </summary>
        public virtual IRegistro1100 CriarRegistro1100()
        {
            return new Registro1100Default();
        }
        public virtual void AdicionarRegistro1100(IRegistro1100 registro1100)
        {
            Registro1100.Add(registro1100);
        }

        public virtual List<IRegistro1300> Registro1300 { get; set; }

        public virtual IRegistro1300 CriarRegistro1300()
        {
            return new Registro1300Default();
        }
        public virtual void AdicionarRegistro1300(IRegistro1300 registro1300)
        {
            Registro1300.Add(registro1300);
        }

        public virtual List<IRegistro1350> Registro1350 { get; set; }
        public virtual IRegistro1350 CriarRegistro1350()
        {
            return new Registro1350Default();
        }

        public virtual void AdicionarRegistro1350(IRegistro1350 registro1350)
        {
            Registro1350.Add(registro1350);
        }

        /// <summary>
        /// List.Remove drops the first element equal to the argument and does nothing if none is
        /// found.
        /// </summary>
        public void RemoverRegistro1350(IRegistro1350 registro1350)
        {
            Registro1350.Remove(registro1350);
        }

        public virtual List<IRegistro1400> Registro1400 { get; set; }
        public virtual IRegistro1400 CriarRegistro1400()
        {
            return new Registro1400Default();
        }
        public virtual void AdicionarRegistro1400(IRegistro1400 registro1400)
        {
            Registro1400.Add(registro1400);
        }

        public virtual List<IRegistro1600> Registro1600 { get; set; }
        public virtual IRegistro1600 CriarRegistro1600()
        {
            return new Registro1600Default();
        }

        public virtual void AdicionarRegistro1600(IRegistro1600 registro1600)
        {
            Registro1600.Add(registro1600);
        }

        public virtual List<IRegistro1601> Registro1601 { get; set; }
        public virtual IRegistro1601 CriarRegistro1601()
        {
            return new Registro1601Default();
        }

        public virtual void AdicionarRegistro1601(IRegistro1601 registro1601)
        {
            Registro1601.Add(registro1601);
        }

        /// <summary>
        /// Unlike the other lists, the 1900 members are not virtual, so subclasses cannot change
        /// how this list is created or filled.
        /// </summary>
        public List<IRegistro1900> Registro1900 { get; set; }
        public IRegistro1900 CriarRegistro1900()
        {
            return new Registro1900Default();
        }

        public void AdicionarRegistro1900(IRegistro1900 registro1900)
        {
            Registro1900.Add(registro1900);
        }

        /// <summary>
        /// IND_MOV is cast to its underlying integer and formatted with the invariant culture, so
        /// the one-character field does not depend on the machine's locale. The pieces are joined
        /// in field order, closed with Formatos.Delimitador, and the whole line is trimmed.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                    Formatos.FormatarAlfanumericoSpedFiscal(((int)IND_MOV).ToString(System.Globalization.CultureInfo.InvariantCulture), 1, true) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Adds each child's own Contador, so deeper descendants are counted through their parents.
        /// For example, base.Contador 1, plus a Registro1010 counting 1, plus two 1100 entries
        /// counting 2 each, gives 1 + 1 + 4 = 6. A null Registro1010 or null list adds 0 instead of
        /// throwing.
        /// </summary>
        public override int Contador
        {
            get
            {
                int count = base.Contador;

                count += Registro1010 != null ? Registro1010.Contador : 0;

                count += Registro1100 != null ? Registro1100.Sum(r => r.Contador) : 0;

                count += Registro1300 != null ? Registro1300.Sum(r => r.Contador) : 0;

                count += Registro1350 != null ? Registro1350.Sum(r => r.Contador) : 0;

                count += Registro1400 != null ? Registro1400.Sum(r => r.Contador) : 0;

                count += Registro1600 != null ? Registro1600.Sum(r => r.Contador) : 0;

                count += Registro1601 != null ? Registro1601.Sum(r => r.Contador) : 0;

                count += Registro1900 != null ? Registro1900.Sum(r => r.Contador) : 0;

                return count;
            }
        }
    }
}
