/*
 * Models a C010 record of block C, carrying a CNPJ and an IND_ESCRI indicator. It owns six child
 * lists (C100, C380, C395, C400, C500, C860), each with a factory method and an add method. The
 * factory methods only create instances, and the add methods attach them. Contador totals this
 * record's own count and every child's count, so C001 and the C990 line count see the whole
 * subtree. Validation problems are not thrown but appended to Erros when a checked property is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public sealed class RegistroC010Default : Registro, IRegistroC010
    {
        /// <summary>
        /// Holds the CNPJ exactly as set. Validation happens only in the getter.
        /// </summary>
        private string _cnpj;

        /// <summary>
        /// Every list starts empty so the add methods work right away. If a setter later assigns
        /// null, Contador still works, but the matching add method throws.
        /// </summary>
        public RegistroC010Default()
        {
            RegistroC100 = new List<IRegistroC100>();
            RegistroC380 = new List<IRegistroC380>();
            RegistroC395 = new List<IRegistroC395>();
            RegistroC400 = new List<IRegistroC400>();
            RegistroC500 = new List<IRegistroC500>();
            RegistroC860 = new List<IRegistroC860>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "C010"; }
        }

        public string CNPJ
        {
            get
            {
                // A null or whitespace CNPJ returns an empty string without recording any error.
                if (string.IsNullOrWhiteSpace(_cnpj))
                    return string.Empty;

                // Each read re-validates and appends a new error. Layout reads CNPJ once per call,
                // so rendering twice adds the message twice. The invalid value is still returned
                // and written.
                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                    Erros.Add("Campo CNPJ inválido.");
                return _cnpj;
            }
            set { _cnpj = value; }
        }

        /// <summary>
        /// Written in Layout as its integer enum value, in a 1-digit field.
        /// </summary>
        public IndicadorDaApuracaoDasContribuicoesECreditos IND_ESCRI { get; set; }

        public List<IRegistroC100> RegistroC100 { get; set; }

        /// <summary>
        /// The record is returned unattached. AdicionarRegistroC100 must be called for it to count.
        /// </summary>
        public IRegistroC100 CriarRegistroC100()
        {
            return new RegistroC100Default();
        }

        public void AdicionarRegistroC100(IRegistroC100 registroC100)
        {
            RegistroC100.Add(registroC100);
        }

        public List<IRegistroC380> RegistroC380 { get; set; }

        public IRegistroC380 CriarRegistroC380()
        {
            return new RegistroC380Default();
        }

        public void AdicionarRegistroC380(IRegistroC380 registroC380)
        {
            RegistroC380.Add(registroC380);
        }

        public List<IRegistroC395> RegistroC395 { get; set; }

        public IRegistroC395 CriarRegistroC395()
        {
            return new RegistroC395Default();
        }

        public void AdicionarRegistroC395(IRegistroC395 registroC395)
        {
            RegistroC395.Add(registroC395);
        }

        public List<IRegistroC400> RegistroC400 { get; set; }

        public IRegistroC400 CriarRegistroC400()
        {
            return new RegistroC400Default();
        }

        public void AdicionarRegistroC400(IRegistroC400 registroC400)
        {
            RegistroC400.Add(registroC400);
        }

        public List<IRegistroC500> RegistroC500 { get; set; }

        public IRegistroC500 CriarRegistroC500()
        {
            return new RegistroC500Default();
        }

        public void AdicionarRegistroC500(IRegistroC500 registroC500)
        {
            RegistroC500.Add(registroC500);
        }

        public List<IRegistroC860> RegistroC860 { get; set; }

        public IRegistroC860 CriarRegistroC860()
        {
            return new RegistroC860Default();
        }

        public void AdicionarRegistroC860(IRegistroC860 registroC860)
        {
            RegistroC860.Add(registroC860);
        }


        /// <summary>
        /// The fields are REG (4 characters), then CNPJ (14), then IND_ESCRI (1), then the trailing
        /// delimiter, and the whole line is trimmed.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                   + Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4)
                   + Formatos.FormatarNumericoEfdContribuicoes(CNPJ, 14)
                   + Formatos.FormatarNumericoEfdContribuicoes((int)IND_ESCRI, 1)
                   + Formatos.Delimitador)
                .Trim();
        }

        public override int Contador
        {
            get
            {
                // For example, this record plus two C100 records each counting 3 lines and nothing
                // else gives base.Contador + 6. A null list contributes 0.
                return base.Contador + (RegistroC100 == null ? 0 : RegistroC100.Sum(r => r.Contador))
                                     + (RegistroC380 == null ? 0 : RegistroC380.Sum(r => r.Contador))
                                     + (RegistroC395 == null ? 0 : RegistroC395.Sum(r => r.Contador))
                                     + (RegistroC400 == null ? 0 : RegistroC400.Sum(r => r.Contador))
                                     + (RegistroC500 == null ? 0 : RegistroC500.Sum(r => r.Contador))
                                     + (RegistroC860 == null ? 0 : RegistroC860.Sum(r => r.Contador));
            }
        }
    }
}
