/*
 * Models the C001 opening record of block C, which owns a list of C010 records. It derives its
 * movement indicator from the total line count of itself plus every C010 subtree. Layout renders
 * the record as a delimited text line. Callers build children with CriarRegistroC010 and attach
 * them with AdicionarRegistroC010.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public class RegistroC001Default : Registro, IRegistroC001
    {
        public RegistroC001Default()
        {
            RegistroC010 = new List<IRegistroC010>();
        }

        public virtual IndicadorDeMovimento IND_MOV
        {
            get
            {
                // Contador includes the whole C010 subtree, so a total of 0 or 1 is reported as a
                // block with no data and any total of 2 or more as a block with data.
                if (Contador <= 1)
                    return IndicadorDeMovimento.BlocoSemDadosInformados;
                return IndicadorDeMovimento.BlocoComDadosInformados;
            }
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "C001"; }
        }

        public virtual List<IRegistroC010> RegistroC010 { get; set; }

        /// <summary>
        /// The new instance is not attached to this record; pass it to AdicionarRegistroC010 or it
        /// is never counted or emitted.
        /// </summary>
        public virtual IRegistroC010 CriarRegistroC010()
        {
            return new RegistroC010Default();
        }

        public virtual void AdicionarRegistroC010(IRegistroC010 registroC010)
        {
            // There is no duplicate check: adding the same instance twice counts its lines twice.
            RegistroC010.Add(registroC010);
        }

        public override string Layout()
        {
            // REG is padded to 4 characters and the enum value of IND_MOV is written as 1 digit,
            // then the delimiter is appended and the result is trimmed.
            return (string.Empty
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4)
                   + Formatos.FormatarNumericoEfdContribuicoes(((int)IND_MOV).ToString(CultureInfo.InvariantCulture), 1)
                   + Formatos.Delimitador)
                .Trim();
        }

        public override int Contador
        {
            get
            {
                // A null list counts as zero, so replacing the list with null through the setter
                // does not break counting. Each child's Contador already includes its own subtree.
                return base.Contador + (RegistroC010 == null ? 0 : RegistroC010.Sum(r => r.Contador));
            }
        }
    }
}
