/*
 * Models the A001 record that opens block A and owns its A010 children. Callers get a fresh A010
 * from CriarRegistroA010, fill it, then add it with AdicionarRegistroA010. Contador rolls the
 * children's counts up into this record's own count, and IND_MOV and Layout both derive the output
 * line from that count.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoA
{
    public class RegistroA001Default : Registro, IRegistroA001
    {
        public RegistroA001Default()
        {
            RegistroA010 = new List<IRegistroA010>();
        }

        public virtual IndicadorDeMovimento IND_MOV
        {
            get
            {
                // The indicator depends only on the rolled-up count: a total of 1 or less yields
                // the no-data value, and anything higher yields the with-data value. For example,
                // a total of 3 gives BlocoComDadosInformados.
                if (Contador <= 1) return IndicadorDeMovimento.BlocoSemDadosInformados;
                return IndicadorDeMovimento.BlocoComDadosInformados;
            }
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "A001"; }
        }

        public virtual List<IRegistroA010> RegistroA010 { get; set; }

        /// <summary>
        /// Only creates the child; it is not counted until it is passed to AdicionarRegistroA010.
        /// </summary>
        public virtual IRegistroA010 CriarRegistroA010()
        {
            return new RegistroA010Default();
        }

        public virtual void AdicionarRegistroA010(IRegistroA010 registroA010)
        {
            RegistroA010.Add(registroA010);
        }

        public override string Layout()
        {
            // Reading IND_MOV here walks the whole A010 subtree through Contador, and the enum's
            // integer value is written as a one-digit field.
            return (string.Empty
                + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true)
                + Formatos.FormatarNumericoEfdContribuicoes(((int) IND_MOV).ToString(CultureInfo.InvariantCulture), 1, true)
                + Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // A null list counts as zero instead of throwing, since the public setter allows
                // the list to be replaced with null.
                return base.Contador + (RegistroA010 == null ? 0 : RegistroA010.Sum(r => r.Contador));
            }
        }
    }
}
