using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    /// <summary>
    /// Classe que implementa o Registro 1110
    /// </summary>
    public class Registro1110Default : Registro, IRegistro1110
    {
        #region [ Variáveis Privadas ]

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade COD_MOD
        /// </summary>
        private string _codMod;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade NUM_DOC
        /// </summary>
        private Int64 _numDoc;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade CHV_NFE
        /// </summary>
        private string _chvNfe;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade QTD
        /// </summary>
        private decimal _qtd;

        #endregion

        #region << IRegistro1110 >>

        /// <summary>
        /// Campo 02 - COD_PART - do Registro 1110
        /// </summary>
        public virtual string COD_PART { get; set; }

        /// <summary>
        /// Campo 03 - COD_MOD - do Registro 1110
        /// </summary>
        public virtual string COD_MOD 
        {
            get
            {
                // The 1110 accepts the wider list "01-1B-04-55", unlike its 1105 parent.
                if (!_codMod.StringIn("01-1B-04-55"))
                {
                    this.Erros.Add("Campo Código do modelo inválido para o registro.");
                }

                return _codMod;
            }
            
            set
            {
                _codMod = value;
            }
        }

        /// <summary>
        /// Campo 04 - SER - do Registro 1110
        /// </summary>
        public virtual string SER { get; set; }

        /// <summary>
        /// Campo 05 - NUM_DOC - do Registro 1110
        /// </summary>
        public virtual Int64 NUM_DOC 
        {
            get
            {
                if (_numDoc.Equals(0))
                {
                    this.Erros.Add("Campo Número do documento não foi informado.");
                }

                return _numDoc;
            }

            set
            {
                _numDoc = value;
            }
        }
        /// <summary>
        /// Campo 06 - DT_DOC - do Registro 1110
        /// </summary>
        public virtual DateTime DT_DOC { get; set; }

        /// <summary>
        /// Campo 07 - CHV_NFE - do Registro 1110
        /// </summary>
        public virtual string CHV_NFE 
        {
            get
            {
                // Same rule as in 1105: the key is required for model 55 and blanked on read for
                // every other model.
                if (_codMod.StringIn("55") && string.IsNullOrWhiteSpace(_chvNfe))
                {
                    this.Erros.Add("Campo Chave da NFe não foi informado.");
                }

                if (!_codMod.StringIn("55"))
                {
                    _chvNfe = string.Empty;
                }

                return _chvNfe;
            }

            set
            {
                _chvNfe = value;
            }
        }
        /// <summary>
        /// Campo 08 - NR_MEMO - do Registro 1110
        /// </summary>
        public virtual string NR_MEMO { get; set; }
        /// <summary>
        /// Campo 09 - QTD - do Registro 1110
        /// </summary>
        public virtual decimal QTD 
        {
            get
            {
                // A zero quantity is rejected; a negative one is not checked here.
                if (_qtd.Equals(decimal.Zero))
                {
                    this.Erros.Add("Campo Quantidade inválido.");
                }

                return _qtd;
            }

            set
            {
                _qtd = value;
            }
        }
        /// <summary>
        /// Campo 10 - UNID - do Registro 1110
        /// </summary>
        public virtual string UNID { get; set; }

        /// <summary>
        /// Classificação do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            // Unlike its parent rows, this row reports Exclusao as its classification.
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Retorna o REG do Registro 1110
        /// </summary>
        public override string REG
        {
            get { return "1110"; }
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
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.COD_PART, 60, true, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.COD_MOD, 2, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.SER, 4, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.NUM_DOC, 9);
            layout += Formatos.FormatarDataSpedFiscal(this.DT_DOC);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.CHV_NFE, 44, true, true);
            // Length 0 is passed for the memo number and the quantity instead of a fixed width.
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.NR_MEMO, 0, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.QTD, 0);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.UNID, 6, true, true);
            layout += Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
