/*
 * Builds the M001 opening record of block M and owns the lists of M200, M210, M220, M400, M600,
 * M610, M620 and M800 records placed under it. Callers get a child from a Criar method, fill it,
 * and attach it with the matching Adicionar method; only attached children reach Contador.
 * Contador adds the children's counts to the base count, and IND_MOV reads that total. So the
 * indicator written by Layout depends on which children were attached before Layout runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM
{
    public class RegistroM001Default : Registro, IRegistroM001
    {
        /// <summary>
        /// Every child list starts empty rather than null, so the Adicionar methods can be called
        /// at once; the public setters can still replace a list, including with null.
        /// </summary>
        public RegistroM001Default()
        {
            RegistroM200 = new List<IRegistroM200>();
            RegistroM210 = new List<IRegistroM210>();
            RegistroM220 = new List<IRegistroM220>();
            RegistroM400 = new List<IRegistroM400>();
            RegistroM600 = new List<IRegistroM600>();
            RegistroM610 = new List<IRegistroM610>();
            RegistroM620 = new List<IRegistroM620>();
            RegistroM800 = new List<IRegistroM800>();
        }

        public virtual IndicadorDeMovimento IND_MOV
        {
            get
            {
                // Contador adds every attached child's count to base.Contador, so a total of 1 or
                // less is reported as a block without data; for example, a total of 1 gives
                // BlocoSemDadosInformados and a total of 3 gives BlocoComDadosInformados.
                if (Contador <= 1)
                {
                    return IndicadorDeMovimento.BlocoSemDadosInformados;
                }

                return IndicadorDeMovimento.BlocoComDadosInformados;
            }
        }

        public List<IRegistroM200> RegistroM200 { get; set; }

        /// <summary>
        /// Returns a new, detached M200 record; it is not in RegistroM200 until
        /// AdicionarRegistroM200 is called, and the same holds for every Criar and Adicionar pair
        /// below.
        /// </summary>
        public IRegistroM200 CriarRegistroM200()
        {
            return new RegistroM200Default();
        }

        /// <param name="registroM200"></param>
        public void AdicionarRegistroM200(IRegistroM200 registroM200)
        {
            // Appends without checking for duplicates, so adding the same instance twice makes
            // Contador count it twice.
            RegistroM200.Add(registroM200);
        }

        public List<IRegistroM210> RegistroM210 { get; set; }

        public IRegistroM210 CriarRegistroM210()
        {
            return new RegistroM210Default();
        }

        /// <param name="registroM210"></param>
        public void AdicionarRegistroM210(IRegistroM210 registroM210)
        {
            RegistroM210.Add(registroM210);
        }

        public List<IRegistroM220> RegistroM220 { get; set; }

        public IRegistroM220 CriarRegistroM220()
        {
            return new RegistroM220Default();
        }

        /// <param name="registroM220"></param>
        public void AdicionarRegistroM220(IRegistroM220 registroM220)
        {
            RegistroM220.Add(registroM220);
        }

        public List<IRegistroM400> RegistroM400 { get; set; }

        public IRegistroM400 CriarRegistroM400()
        {
            return new RegistroM400Default();
        }

        /// <param name="registroM400"></param>
        public void AdicionarRegistroM400(IRegistroM400 registroM400)
        {
            RegistroM400.Add(registroM400);
        }

        public List<IRegistroM600> RegistroM600 { get; set; }

        public IRegistroM600 CriarRegistroM600()
        {
            return new RegistroM600Default();
        }

        /// <param name="registroM600"></param>
        public void AdicionarRegistroM600(IRegistroM600 registroM600)
        {
            RegistroM600.Add(registroM600);
        }

        public List<IRegistroM610> RegistroM610 { get; set; }

        public IRegistroM610 CriarRegistroM610()
        {
            return new RegistroM610Default();
        }

        /// <param name="registroM610"></param>
        public void AdicionarRegistroM610(IRegistroM610 registroM610)
        {
            RegistroM610.Add(registroM610);
        }

        public List<IRegistroM620> RegistroM620 { get; set; }

        public IRegistroM620 CriarRegistroM620()
        {
            return new RegistroM620Default();
        }

        /// <param name="registroM620"></param>
        public void AdicionarRegistroM620(IRegistroM620 registroM620)
        {
            RegistroM620.Add(registroM620);
        }

        public List<IRegistroM800> RegistroM800 { get; set; }

        public IRegistroM800 CriarRegistroM800()
        {
            return new RegistroM800Default();
        }

        /// <param name="registroM800"></param>
        public void AdicionarRegistroM800(IRegistroM800 registroM800)
        {
            RegistroM800.Add(registroM800);
        }

        public override TipoDeOcorrencia Ocorrencia
        {
            // Marked Obrigatorio, whereas the M210 and M610 records report Opcional.
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M001"; }
        }

        public override string Layout()
        {
            // The line is the REG text formatted to width 4, then the integer value of IND_MOV
            // formatted to width 1 with invariant culture, then the delimiter; Trim then strips
            // leading and trailing whitespace from the joined text.
            var str = string.Empty +
                      Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                      Formatos.FormatarNumericoEfdContribuicoes(((int) IND_MOV).ToString(CultureInfo.InvariantCulture), 1) +
                      Formatos.Delimitador;
            var layout = str.Trim();

            return layout;
        }

        public override int Contador
        {
            get
            {
                // Each child list is summed through its elements' own Contador, so records nested
                // inside children are counted too; a list set to null adds 0 instead of throwing,
                // and the order of the terms does not change the total.
                var contador = base.Contador +
                               (RegistroM400 == null ? 0 : RegistroM400
                                   .Sum(r => r.Contador)) +
                               (RegistroM200 == null ? 0 : RegistroM200
                                   .Sum(r => r.Contador)) +
                               (RegistroM210 == null ? 0 : RegistroM210
                                   .Sum(r => r.Contador)) +
                               (RegistroM220 == null ? 0 : RegistroM220
                                   .Sum(r => r.Contador)) +
                               (RegistroM600 == null ? 0 : RegistroM600
                                   .Sum(r => r.Contador)) +
                               (RegistroM610 == null ? 0 : RegistroM610
                                   .Sum(r => r.Contador)) +
                               (RegistroM620 == null ? 0 : RegistroM620
                                   .Sum(r => r.Contador)) +
                               (RegistroM800 == null ? 0 : RegistroM800
                                   .Sum(r => r.Contador));

                return contador;
            }
        }
    }
}
