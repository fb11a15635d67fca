using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    /// <summary>
    /// Classe que implementa o Registro 1100
    /// </summary>
    public class Registro1100Default : Registro, IRegistro1100
    {
        #region [ Constructor ]

        /// <summary>
        /// Constructor - Registro1100Default
        /// </summary>
        public Registro1100Default()
        {
            // The child list starts empty so AdicionarRegistro1105 and Contador work without a
            // null check on first use.
            this.Registro1105 = new List<IRegistro1105>();
        }

        #endregion

        #region [ Variáveis Privadas ]

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade NRO_DE
        /// </summary>
        private string _nroDe;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade DT_DE
        /// </summary>
        private DateTime _dtDe;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade DT_AVB
        /// </summary>
        private DateTime _dtAvb;
        
        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade PAIS
        /// </summary>
        private Int32 _pais;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade DT_RE
        /// </summary>
        private DateTime? _dtRe;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade IND_DOC
        /// </summary>
        private DocumentoExportacao _indDoc;

        #endregion

        #region << IRegistro1100 >>

        /// <summary>
        /// Classificação do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Retorna o REG do Registro 1100
        /// </summary>
        public override string REG
        {
            get { return "1100"; }
        }

        /// <summary>
        /// Campo 02 - IND_DOC - do Registro 1100
        /// </summary>
        public virtual DocumentoExportacao IND_DOC 
        {
            get
            {
                return _indDoc;
            }

            set
            {
                _indDoc = value;
            }
        }

        /// <summary>
        /// Campo 03 - NRO_DE - do Registro 1100
        /// </summary>
        public virtual string NRO_DE 
        { 
            get
            {
                // Each read of a validated getter appends to Erros. Layout reads each field once,
                // so one message per missing field per Layout call; extra reads elsewhere add
                // duplicates.
                if (_nroDe.Equals("0"))
                {
                    this.Erros.Add("Campo Número da declaração não foi informado.");
                }

                return _nroDe;
            }

            set
            {
                _nroDe = value;
            }
        }

        /// <summary>
        /// Campo 04 - DT_DE - do Registro 1100
        /// </summary>
        public virtual DateTime DT_DE
        {
            get 
            {
                // An unset DateTime holds MinValue, so that date is treated as "not informed".
                if (_dtDe.Date == DateTime.MinValue.Date)
                {
                    this.Erros.Add("Campo Data da declaração não foi informado.");
                }

                return _dtDe;
            }

            set
            {
                _dtDe = value;
            }
        }

        /// <summary>
        /// Campo 05 - NAT_EXP - do Registro 1100
        /// </summary>
        public virtual NaturezaExportacao NAT_EXP { get; set; }

        /// <summary>
        /// Campo 06 - NRO_RE - do Registro 1100
        /// </summary>
        public virtual string NRO_RE { get; set; }

        /// <summary>
        /// Campo 07 - DT_RE - do Registro 1100
        /// </summary>
        public virtual DateTime? DT_RE 
        {
            get
            {
                // The registration date only exists for the export-document kind. For any other
                // IND_DOC it reads as null whatever was stored.
                if (_indDoc != DocumentoExportacao.DeclaracaoExportacao)
                    return null;

                return _dtRe;
            }

            set
            {
                _dtRe = value;
            }
        }

        /// <summary>
        /// Campo 08 - CHC_EMB - do Registro 1100
        /// </summary>
        public virtual string CHC_EMB { get; set; }

        /// <summary>
        /// Campo 09 - DT_CHC - do Registro 1100
        /// </summary>
        public virtual DateTime? DT_CHC { get; set; }

        /// <summary>
        /// Campo 10 - DT_AVB - do Registro 1100
        /// </summary>
        public virtual DateTime DT_AVB 
        {
            get 
            {
                if (_dtAvb.Date == DateTime.MinValue.Date)
                {
                    this.Erros.Add("Campo Data da averbação da declaração de exportação não foi informado.");
                }

                return _dtAvb;
            }

            set
            {
                _dtAvb = value;
            }
        }

        /// <summary>
        /// Campo 11 - TP_CHC - do Registro 1100
        /// </summary>
        public virtual TipoConhecimentoEmbarque TP_CHC { get; set; }

        /// <summary>
        /// Campo 12 - PAIS - do Registro 1100
        /// </summary>
        public virtual Int32 PAIS 
        {
            get
            {
                // Zero means no country code was set, because an int field defaults to 0.
                if (_pais.Equals(0))
                {
                    this.Erros.Add("Campo Código do país não foi informado.");
                }

                return _pais;
            }

            set
            {
                _pais = value;
            }
        }

        /// <summary>
        /// Lista de filhos do Registro 1105
        /// </summary>
        public virtual List<IRegistro1105> Registro1105 { get; set; }

        /// <summary>
        /// Cria um Novo Registro 1105
        /// </summary>
        public virtual IRegistro1105 CriarRegistro1105()
        {
            return new Registro1105Default();
        }

        /// <summary>
        /// Adiciona um Registro 1105 na Lista
        /// </summary>
        public virtual void AdicionarRegistro1105(IRegistro1105 registro1105)
        {
            this.Registro1105.Add(registro1105);
        }

        #endregion

        #region << Layout >>

        /// <summary>
        /// Implementa o Layout do Registro
        /// </summary>
        /// <returns>Layout do Registro</returns>
        public override string Layout()
        {
            string layout;

            layout = string.Empty;

            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.REG, 4, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal((Int32)this.IND_DOC, 1);
            layout += Formatos.FormatarNumericoSpedFiscal(this.NRO_DE, 11, true, true);
            layout += Formatos.FormatarDataSpedFiscal(this.DT_DE);
            layout += Formatos.FormatarAlfanumericoSpedFiscal((Int32)this.NAT_EXP, 1);
            layout += Formatos.FormatarNumericoSpedFiscal(this.NRO_RE, 12, true, true);
            // A null DT_RE, which is always the case when IND_DOC is not an export document, is
            // written as an empty one-character field so the column count stays fixed.
            layout += this.DT_RE.HasValue ? Formatos.FormatarDataSpedFiscal(this.DT_RE) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.CHC_EMB, 18, true, true);
            layout += Formatos.FormatarDataSpedFiscal(this.DT_CHC);
            layout += Formatos.FormatarDataSpedFiscal(this.DT_AVB);
            // The shipping-bill type is left-padded with '0' to two digits, e.g. value 1 becomes
            // "01".
            layout += Formatos.FormatarAlfanumericoSpedFiscal((Int32)this.TP_CHC, 2, Direcao.Esquerda, '0');
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.PAIS, 3);
            layout += Formatos.Delimitador;

            return layout.Trim();
        }

        /// <summary>
        /// Item de controle para o numero de linhas do bloco que este registro pertence.
        /// </summary>
        public override int Contador
        {
            get
            {
                // Row count for the block is this row's own base count plus every 1105 child's
                // count, which itself includes its 1110 rows. For example, if each row counts 1 in
                // the base, one 1100 with two 1105 rows holding three 1110 rows each totals 1 + 2
                // × (1 + 3) = 9.
                int contador = base.Contador;

                // A null child list counts as zero rather than throwing.
                contador += this.Registro1105?.Sum(r => r.Contador) ?? 0;

                return contador;
            }
        }

        #endregion
    }
}
