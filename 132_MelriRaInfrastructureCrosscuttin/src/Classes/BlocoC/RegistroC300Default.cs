namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registro que tem informações sobre os cupons emitidos por máquina registradora (ECF).
    /// </summary>
    public class RegistroC300Default : Registro, IRegistroC300
    {
        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Código do registro
        /// </summary>
        public override string REG
        {
            get
            {
                return "C300";
            }
        }

        private string _codMod;
        /// <summary>
        /// Código do modelo de documento fiscal adotado no país, conforme o previsto na Seção Documentos Fiscais do Manual de Orientação do Leiaute dos arquivos da EFD, versão 014
        /// </summary>
        public virtual string COD_MOD
        {
            get
            {
                // COD_MOD is accepted only when StringIn matches it against "02". Any other value,
                // including null, adds an error on read but is still written.
                if (!HelperString.StringIn(this._codMod, "02"))
                {
                    this.Erros.Add("Campo Código do modelo inválido para o registro.");
                }
                return this._codMod;
            }
            set { this._codMod = value; }
        }

        private string _ser;
        /// <summary>
        /// Série do documento fiscal
        /// </summary>
        public virtual string SER
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this._ser) == true)
                {
                    this.Erros.Add("Campo Série não foi informado.");
                }
                return this._ser;
            }
            set { this._ser = value; }
        }

        /// <summary>
        /// Campo: SUB | Tipo: C | Ocorrência: Obrigatório | Tamanho: 3 | Descrição: Sub-série do documento fiscal
        /// </summary>
        public virtual string SUB { get; set; }

        private long _numDocIni;
        /// <summary>
        /// Campo: NUM_DOC_INI | Tipo: C | Ocorrência: Obrigatório | Tamanho: 6 | Descrição: Número do documento fiscal
        /// </summary>
        public virtual long NUM_DOC_INI
        {
            get 
            {
                // A document number of zero or less is recorded as missing.
                if (this._numDocIni <= 0)
                {
                    this.Erros.Add("Campo Número do documento inicial igual a zero.");
                }
                return this._numDocIni; 
            }
            set { this._numDocIni = value; }
        }

        private long _numDocFin;
        /// <summary>
        /// Campo: NUM_DOC_FIN | Tipo: C | Ocorrência: Obrigatório | Tamanho: 6 | Descrição: Número do documento fiscal
        /// </summary>
        public virtual long NUM_DOC_FIN
        {
            get 
            {
                if (this._numDocFin <= 0)
                {
                    this.Erros.Add("Campo Número do documento final igual a zero.");
                }

                // This compares against the stored initial number without reading NUM_DOC_INI, so
                // checking the range does not repeat the initial-number error. For example, INI
                // 120 with FIN 100 adds "menor que o inicial".
                if (this._numDocFin < this._numDocIni)
                {
                    this.Erros.Add("Campo Número do documento final menor que o inicial.");
                }
                return this._numDocFin; 
            }
            set { this._numDocFin = value; }
        }

        private DateTime _dtDoc;
        /// <summary>
        /// Campo: DT_DOC | Tipo: N | Ocorrência: Obrigatório | Tamanho: 8 | Descrição: Data da emissão do documento fiscal
        /// </summary>
        public virtual DateTime DT_DOC 
        {
            get 
            {
                // An unset DateTime equals MinValue, and that is treated as a missing date.
                if (this._dtDoc == DateTime.MinValue.Date)
                {
                    this.Erros.Add("Campo Data do documento não foi informado.");
                }
                return this._dtDoc; 
            }
            set { this._dtDoc = value; }
        }

        private decimal _vlDoc;
        /// <summary>
        /// Campo: VL_DOC | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor total do documento fiscal
        /// </summary>
        public virtual decimal VL_DOC 
        {
            get 
            {
                if (this._vlDoc < 0)
                {
                    this.Erros.Add("Campo Valor total do documento fiscal inválido.");
                }
                return this._vlDoc; 
            }
            set { this._vlDoc = value; }
        }

        /// <summary>
        /// Campo: VL_PIS | Tipo: N | Ocorrência: Opcional | Tamanho: (n-12,2) | Descrição: Valor total do PIS
        /// </summary>
        public virtual decimal? VL_PIS { get; set; }

        /// <summary>
        /// Campo: VL_COFINS | Tipo: N | Ocorrência: Opcional | Tamanho: (n-12,2) | Descrição: Valor total do COFINS
        /// </summary>
        public virtual decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Campo: COD_CTA | Tipo: C | Ocorrência: Obrigatório | Tamanho: 255 | Descrição: Código da conta analítica
        /// </summary>
        public virtual string COD_CTA { get; set; }
    

        /// <summary>
        /// Registro C310 - CUPOM FISCAL VINCULADO AO DOCUMENTO FISCAL
        /// </summary>
        public List<IRegistroC310> RegistroC310 { get; set; }

        /// <summary>
        /// Cria um registro C310
        /// </summary>
        /// <returns>Nova instância de RegistroC310</returns>
        public IRegistroC310 CriarRegistroC310()
        {
            return new RegistroC310Default();
        }

        /// <summary>
        /// Adiciona um registro C310 a lista RegistroC310
        /// </summary>
        /// <param name="registroC310">Registro</param>
        public void AdicionarRegistroC310(IRegistroC310 registroC310)
        {
            // The child lists are created on the first add, so they stay null until then. Contador
            // treats a null list as zero.
            if (this.RegistroC310 == null)
            {
                this.RegistroC310 = new List<IRegistroC310>();
            }

            this.RegistroC310.Add(registroC310);
        }

        /// <summary>
        /// Registro C320 - RESUMO DIÁRIO DE NOTAS FISCAIS DE VENDA A CONSUMIDOR (CÓDIGO 2D) 
        /// </summary>
        public List<IRegistroC320> RegistroC320 { get; set; }

        /// <summary>
        /// Cria um registro C320
        /// </summary>
        /// <returns>Nova instância de RegistroC320</returns>
        public IRegistroC320 CriarRegistroC320()
        {
            return new RegistroC320Default();
        }

        /// <summary>
        /// Adiciona um registro C320 a lista RegistroC320
        /// </summary>
        /// <param name="registroC320">Registro</param>
        public void AdicionarRegistroC320(IRegistroC320 registroC320)
        {
            if (this.RegistroC320 == null)
            {
                this.RegistroC320 = new List<IRegistroC320>();
            }

            this.RegistroC320.Add(registroC320);
        }

		  /// <summary>
		  /// Layout do registro
		  /// </summary>
		  /// <returns>Linha formatada com o conteúdo do registro</returns>
		  public override string Layout()
		  {
			  // VL_PIS and VL_COFINS are nullable and use the overload with the extra flag, since
			  // both are optional. Building the line reads every checked field once, which adds
			  // its errors.
			  return (string.Empty
				  + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(SER, 4, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(SUB, 3, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC_INI, 6)
				  + Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC_FIN, 6)
				  + Formatos.FormatarDataSpedFiscal(DT_DOC)
				  + Formatos.FormatarNumericoSpedFiscal(VL_DOC, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_PIS, 0, 2, true, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_COFINS, 0, 2, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 255, true, true)
				  + Formatos.Delimitador).Trim();

		  }

        /// <summary>
        /// Retorna o número de registros que tem dentro deste
        /// </summary>
        public override int Contador
        {
            // The count includes this record plus the counts of every C310 and C320 child. A list
            // that was never added to counts as zero.
            get { return base.Contador + (this.RegistroC310 == null ? 0 : this.RegistroC310.Sum(r => r.Contador)) + (this.RegistroC320 == null ? 0 : this.RegistroC320.Sum(r => r.Contador)); }
        }

    }
}
