/*
 * Holds the fields of one C860 record and owns its C870 and C880 child lists. Layout writes this
 * record's line only. Contador adds the counts reported by the children to the base count. The
 * COD_MOD and NR_SAT getters check their values and add messages to the inherited Erros collection
 * on every read, while the date and document-range fields are stored and written unchecked.
 * Because the class is sealed and its members are not virtual, its behaviour cannot be changed by
 * a subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoC
{
    public sealed class RegistroC860Default : Registro, IRegistroC860
    {
        private string _codMod;
        private string _nrSat;

        /// <summary>
        /// Both child lists are created here, so AdicionarRegistroC870 and AdicionarRegistroC880
        /// can append without null checks.
        /// </summary>
        public RegistroC860Default()
        {
            RegistroC870 = new List<IRegistroC870>();
            RegistroC880 = new List<IRegistroC880>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override String REG
        {
            get { return "C860"; }
        }

        public String COD_MOD
        {
            get
            {
                // Only the exact string "59" passes. Any other model code adds the error but is
                // still returned and formatted.
                if (!_codMod.Equals("59"))
                {
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }
            set { _codMod = value; }
        }

        public String NR_SAT
        {
            get
            {
                // IsNullOrEmpty treats only null and "" as missing, so a value of spaces passes
                // here, unlike the whitespace checks in the other records.
                if (String.IsNullOrEmpty(_nrSat))
                {
                    Erros.Add("Campo Número de Série do equipamento SAT não foi informado.");
                }

                return _nrSat;
            }
            set { _nrSat = value; }
        }

        /// <summary>
        /// DT_DOC, DOC_INI and DOC_FIM are not validated, so their defaults, MinValue and zero,
        /// reach Layout unchanged.
        /// </summary>
        public DateTime DT_DOC { get; set; }
        public Int64 DOC_INI { get; set; }
        public Int64 DOC_FIM { get; set; }

        #region [ RegistroC870 ]

        public List<IRegistroC870> RegistroC870 { get; set; }

        /// <summary>
        /// Returns a new child that is not yet attached. The caller passes it to
        /// AdicionarRegistroC870 to include it.
        /// </summary>
        public IRegistroC870 CriarRegistroC870()
        {
            return new RegistroC870Default();
        }

        public void AdicionarRegistroC870(IRegistroC870 registroC870)
        {
            RegistroC870.Add(registroC870);
        }

        #endregion

        #region [ RegistroC880 ]

        public List<IRegistroC880> RegistroC880 { get; set; }

        /// <summary>
        /// Creates a child only. AdicionarRegistroC880 must be called for it to be counted through
        /// RegistroC880.
        /// </summary>
        public IRegistroC880 CriarRegistroC880()
        {
            return new RegistroC880Default();
        }

        public void AdicionarRegistroC880(IRegistroC880 registroC880)
        {
            RegistroC880.Add(registroC880);
        }

        #endregion

        /// <summary>
        /// The fields are joined in the order below and followed by the delimiter. Reading COD_MOD
        /// and NR_SAT runs their checks on every call.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(COD_MOD, 2, true) +
                    Formatos.FormatarAlfanumericoEfdContribuicoes(NR_SAT, 9, true) +
                    Formatos.FormatarDataEfdContribuicoes(DT_DOC) +
                    Formatos.FormatarNumericoEfdContribuicoes(DOC_INI, 9) +
                    Formatos.FormatarNumericoEfdContribuicoes(DOC_FIM, 9) +
                    Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// The base count is added to the sum of the counts of all C870 and C880 children, and a
        /// null list adds zero. For example, three C870 children and no C880 children, each
        /// reporting 1, give base.Contador + 3.
        /// </summary>
        public override int Contador =>
            base.Contador +
            (RegistroC870 == null ? 0 : RegistroC870.Sum(r => r.Contador)) +
            (RegistroC880 == null ? 0 : RegistroC880.Sum(r => r.Contador));
    }
}
