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
    /// Classe que implementa o Registro 1105
    /// </summary>
    public class Registro1105Default : Registro, IRegistro1105
    {
        #region [ Constructor ]

        /// <summary>
        /// Constructor - Registro1105
        /// </summary>
        public Registro1105Default()
        {
            // The child list starts empty so the add method and Contador never see null.
            this.Registro1110 = new List<IRegistro1110>();
        }

        #endregion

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
        /// Variável privada da classe que armazena o valor da propriedade DT_DOC
        /// </summary>
        private DateTime _dtDoc;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade COD_ITEM
        /// </summary>
        private string _codItem;

        #endregion

        #region << IRegistro1105 >>

        /// <summary>
        /// Classificação do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Retorna o REG do Registro 1105
        /// </summary>
        public override string REG
        {
            get { return "1105"; }
        }

        /// <summary>
        /// Campo 02 - COD_MOD - do Registro 1105
        /// </summary>
        public virtual string COD_MOD 
        {
            get
            {
                // The model code is checked against the list "01-55" given to StringIn. A value
                // outside it only logs an error and is still written.
                if (!_codMod.StringIn("01-55"))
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
        /// Campo 03 - SERIE - do Registro 1105
        /// </summary>
        public virtual string SERIE { get; set; }

        /// <summary>
        /// Campo 04 - NUM_DOC - do Registro 1105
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
        /// Campo 05 - CHV_NFE - do Registro 1105
        /// </summary>
        public virtual string CHV_NFE 
        { 
            get
            {
                // A key is required only for model 55.
                if (_codMod.StringIn("55") && string.IsNullOrWhiteSpace(_chvNfe))
                {
                    this.Erros.Add("Campo Chave da NFe não foi informado.");
                }

                // For any other model, reading clears the stored key, so the field is written
                // empty. This changes the backing value and is not restored.
                if(!_codMod.StringIn("55"))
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
        /// Campo 06 - DT_DOC - do Registro 1105
        /// </summary>
        public virtual DateTime DT_DOC 
        {
            get
            {
                // Compares the date part with MinValue. An unset date therefore logs an error but
                // is still formatted.
                if (_dtDoc.Date == DateTime.MinValue)
                {
                    this.Erros.Add("Campo Data do documento não foi informado.");
                }

                return _dtDoc;
            }

            set
            {
                _dtDoc = value;
            }
        }

        /// <summary>
        /// Campo 07 - COD_ITEM - do Registro 1105
        /// </summary>
        public virtual string COD_ITEM 
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_codItem))
                {
                    this.Erros.Add("Campo Código do item não foi informado.");
                }

                return _codItem; 
            }

            set
            {
                _codItem = value;
            }
        }

        /// <summary>
        /// Lista de filhos do Registro 1110
        /// </summary>
        public virtual List<IRegistro1110> Registro1110 { get; set; }

        /// <summary>
        /// Cria um Novo Registro 1110
        /// </summary>
        public virtual IRegistro1110 CriarRegistro1110()
        {
            return new Registro1110Default();
        }

        /// <summary>
        /// Adiciona um Registro 1110 na Lista
        /// </summary>
        public virtual void AdicionarRegistro1110(IRegistro1110 registro1110)
        {
            this.Registro1110.Add(registro1110);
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
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.COD_MOD, 2, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.SERIE, 3, true, true);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.NUM_DOC, 9);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.CHV_NFE, 44, true, true);
            layout += Formatos.FormatarDataSpedFiscal(this.DT_DOC);
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.COD_ITEM, 60, true, true);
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
                // This row plus all of its 1110 rows. A null list adds nothing.
                int contador = base.Contador;

                contador += this.Registro1110?.Sum(r => r.Contador) ?? 0;

                return contador;
            }
        }

        #endregion
    }
}
