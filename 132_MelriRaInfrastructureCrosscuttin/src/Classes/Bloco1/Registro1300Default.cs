using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    /// <summary>
    /// Classe que implementa o Registro 1300
    /// </summary>
    public class Registro1300Default : Registro, IRegistro1300
    {
        #region [ Constructor ]

        /// <summary>
        /// Construtor - Registro1300Default
        /// </summary>
        public Registro1300Default()
        {
            // The child list starts empty so the add method and Contador work before any 1310 is
            // added.
            this.Registro1310 = new List<IRegistro1310>();
        }

        #endregion

        #region [ Variáveis Privadas ]

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade COD_ITEM
        /// </summary>
        private string _codItem;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade DT_FECH
        /// </summary>
        private DateTime _dtFech;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade ESTQ_ABERT
        /// </summary>
        private decimal _estqAbert;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade VOL_ENTR
        /// </summary>
        private decimal _volEntr;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade VOL_DISP
        /// </summary>
        private decimal _volDisp;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade VOL_SAIDAS
        /// </summary>
        private decimal _volSaidas;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade ESTQ_ESCR
        /// </summary>
        private decimal _estqEscr;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade VAL_AJ_PERDA
        /// </summary>
        private decimal _valAjPerda;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade VAL_AJ_GANHO
        /// </summary>
        private decimal _valAjGanho;

        /// <summary>
        /// Variável privada da classe que armazena o valor da propriedade FECH_FISICO
        /// </summary>
        private decimal _fechFisico;

        #endregion

        #region << IRegistro1300 >>
        
        /// <summary>
        /// Classificação do Registro
        /// </summary>
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        /// <summary>
        /// Retorna o REG do Registro 1300
        /// </summary>
        public override string REG
        {
            get { return "1300"; }
        }

        /// <summary>
        /// Campo 02 - COD_ITEM - do Registro 1300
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
        /// Campo 03 - DT_FECH - do Registro 1300
        /// </summary>
        public virtual DateTime DT_FECH 
        {
            get 
            {
                // An unset closing date, DateTime.MinValue, is reported as not informed.
                if (_dtFech.Date == DateTime.MinValue)
                {
                    this.Erros.Add("Campo Data do fechamento da movimentação não foi informado.");
                }

                return _dtFech; 
            }

            set
            {
                _dtFech = value;
            }
        }

        /// <summary>
        /// Campo 04 - ESTQ_ABERT - do Registro 1300
        /// </summary>
        public virtual decimal ESTQ_ABERT 
        {
            get
            {
                // Each volume field from here on only rejects negatives. Zero is accepted, since a
                // day with no movement is valid.
                if(_estqAbert < decimal.Zero)
                {
                    this.Erros.Add("Campo Estoque do início do dia (em litros) inválido.");
                }

                return _estqAbert; 
            }

            set
            {
                _estqAbert = value;
            }
        }

        /// <summary>
        /// Campo 05 - VOL_ENTR - do Registro 1300
        /// </summary>
        public virtual decimal VOL_ENTR 
        {
            get
            {
                if (_volEntr < decimal.Zero)
                {
                    this.Erros.Add("Campo Volume recebido no dia inválido.");
                }

                return _volEntr; 
            }

            set
            {
                _volEntr = value;
            }
        }

        /// <summary>
        /// Campo 06 - VOL_DISP - do Registro 1300
        /// </summary>
        public virtual decimal VOL_DISP 
        { 
            get
            {
                if (_volDisp < decimal.Zero)
                {
                    this.Erros.Add("Campo Volume disponível (em litros) no dia inválido.");
                }

                return _volDisp; 
            }

            set
            {
                _volDisp = value;
            }
        }

        /// <summary>
        /// Campo 07 - VOL_SAIDAS - do Registro 1300
        /// </summary>
        public virtual decimal VOL_SAIDAS 
        {
            get 
            { 
                if (_volSaidas < decimal.Zero)
                {
                    this.Erros.Add("Campo Volume total das saídas (em litros) inválido.");
                }

                return _volSaidas; 
            }

            set
            {
                _volSaidas = value;
            }
        }

        /// <summary>
        /// Campo 08 - ESTQ_ESCR - do Registro 1300
        /// </summary>
        public virtual decimal ESTQ_ESCR 
        {
            get 
            {
                if (_estqEscr < decimal.Zero)
                {
                    this.Erros.Add("Campo Estoque escritural (em litros) inválido.");
                }

                return _estqEscr; 
            }

            set
            {
                _estqEscr = value;
            }
        }

        /// <summary>
        /// Campo 09 - VAL_AJ_PERDA - do Registro 1300
        /// </summary>
        public virtual decimal VAL_AJ_PERDA 
        {
            get
            {
                if (_valAjPerda < decimal.Zero)
                {
                    this.Erros.Add("Campo Valor da perda (em litros) inválido.");
                }

                return _valAjPerda; 
            }

            set
            {
                _valAjPerda = value;
            }
        }

        /// <summary>
        /// Campo 10 - VAL_AJ_GANHO - do Registro 1300
        /// </summary>
        public virtual decimal VAL_AJ_GANHO 
        {
            get
            {
                if (_valAjGanho < decimal.Zero)
                {
                    this.Erros.Add("Campo Valor do ganho (em litros) inválido.");
                }

                return _valAjGanho; 
            }

            set
            {
                _valAjGanho = value;
            }
        }

        /// <summary>
        /// Campo 11 - FECH_FISICO - do Registro 1300
        /// </summary>
        public virtual decimal FECH_FISICO 
        {
            get 
            {
                if (_fechFisico < decimal.Zero)
                {
                    this.Erros.Add("Campo Estoque de fechamento (em litros) inválido.");
                }

                return _fechFisico; 
            }

            set
            {
                _fechFisico = value;
            }
        }

        /// <summary>
        /// Lista de filhos do Registro 1310
        /// </summary>
        public virtual List<IRegistro1310> Registro1310 { get; set; }

        /// <summary>
        /// Cria um Novo Registro 1310
        /// </summary>
        public virtual IRegistro1310 CriarRegistro1310()
        {
            return new Registro1310Default();
        }

        /// <summary>
        /// Adiciona um Registro 1310 na Lista
        /// </summary>
        public virtual void AdicionarRegistro1310(IRegistro1310 registro1310)
        {
            this.Registro1310.Add(registro1310);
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
            layout += Formatos.FormatarAlfanumericoSpedFiscal(this.COD_ITEM, 60, true, true);            
            layout += Formatos.FormatarDataSpedFiscal(this.DT_FECH);
            // Each volume is written with three decimal places and length 0.
            layout += Formatos.FormatarNumericoSpedFiscal(this.ESTQ_ABERT, 0, 3, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.VOL_ENTR, 0, 3, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.VOL_DISP, 0, 3, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.VOL_SAIDAS, 0, 3, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.ESTQ_ESCR, 0, 3, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.VAL_AJ_PERDA, 0, 3, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.VAL_AJ_GANHO, 0, 3, true);
            layout += Formatos.FormatarNumericoSpedFiscal(this.FECH_FISICO, 0, 3, true);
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
                // This row plus every 1310 child's count. A null list counts as zero.
                int contador = base.Contador;

                contador += this.Registro1310?.Sum(r => r.Contador) ?? 0;

                return contador;
            }
        }

        #endregion
    }
}
