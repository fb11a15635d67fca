/*
 * Holds the UNID and DESCR text fields of record 0190 and writes them after REG as one line. Both
 * fields are required. Each read of a blank value appends a message to Erros and still returns the
 * stored value, possibly null.
 */
using System;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0190Default : Registro, IRegistro0190
    {
        private string _unid;
        private string _descr;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG {
            get { return "0190"; }
        }

        /// <summary>
        /// UNID is formatted to width 6 in Layout. A blank UNID is reported once per read.
        /// </summary>
        public virtual string UNID {
            get
            {
                if (string.IsNullOrWhiteSpace(_unid))
                {
                    this.Erros.Add("Campo Código da unidade não foi informado.");
                    return _unid;
                }

                return _unid;
            }
            set { _unid = value; }
        }

        /// <summary>
        /// Same rule as UNID. DESCR is passed to the formatter with width 0.
        /// </summary>
        public virtual string DESCR {
            get
            {
                if (string.IsNullOrWhiteSpace(_descr))
                {
                    this.Erros.Add("Campo Descrição da unidade não foi informado.");
                    return _descr;
                }

                return _descr;
            }
            set { _descr = value; }
        }

        /// <summary>
        /// Reading both fields here is what records their messages. UNID is read first, so its
        /// message comes before DESCR's.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                + this.REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + this.UNID.FormatarAlfanumericoEfdContribuicoes(6, true)
                + this.DESCR.FormatarAlfanumericoEfdContribuicoes(0, true)
                + Formatos.Delimitador).Trim();
        }
    }
}
