namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    using System;

    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registro que tem os detalhes dos itens das notas fiscais
    /// </summary>
    public class RegistroC190Default : Registro, IRegistroC190
    {
        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get
            {
                // C190 is optional, but once present its fields follow the rules below.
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
                return "C190";
            }
        }

        private string _cstIcms;
        /// <summary>
        /// Campo: CST_ICMS | Tipo: C | Ocorrência: Obrigatório | Tamanho: 3 | Descrição: Código da Situação Tributária,
        /// </summary>
        public virtual string CST_ICMS
        {
            get
            {
                // CST_ICMS is not checked here. VL_RED_BC reads the backing field directly, so it
                // sees the same value without adding errors.
                return this._cstIcms;
            }

            set { this._cstIcms = value; }
        }

        /// <summary>
        /// Campo: CFOP | Tipo: N | Ocorrência: Obrigatório | Tamanho: 4 | Descrição: Código Fiscal de Operações e Prestações, válido e correspondente à operação realizada
        /// </summary>
        public virtual int CFOP { get; set; }

        /// <summary>
        /// Campo: ALIQ_ICMS | Tipo: N | Ocorrência: Obrigatório | Tamanho: (6,2) | Descrição: Alíquota do ICMS - Percentual
        /// </summary>
        public virtual decimal? ALIQ_ICMS { get; set; }

        /// <summary>
        /// Every value field in this record follows one pattern. A negative amount is recorded in
        /// Erros on read, but it is still returned and written to the line.
        /// </summary>
        private decimal _vlOpr;
        /// <summary>
        /// Campo: VL_OPR | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS ( VL_OPR = VL_BC_ICMS + VL_BC_ICMS_ST + VL_IPI ) Valor total = (preço unitário do produto x quantidade) - valor do desconto concedido, nas operações de compra, venda e devolução, assim como nas operações de vasilhames. Nas operações de serviço de transporte corresponde ao valor total da prestação. Para os fornecimentos de energia elétrica, serviços de comunicação e de telecomunicação corresponde ao valor total da prestação incluídos os valores acessórios. Nas operações de locação, corresponde ao valor total do contrato de locação da NF-e. Nas operações de venda a contribuinte substituto em operação interestadual para pessoa não contribuinte do ICMS, na qual o remetente é o responsável solidário, deve-se incluir o IPI na base de cálculo deste imposto. Nas situações tributárias em que só tem perda/desoneração, deve informar Zero no campo VL_OPR.
        /// </summary>
        public virtual decimal VL_OPR
        {
			get
			{
                // Zero is accepted here, since the record allows VL_OPR to be zero when there is
                // only a loss or exemption.
                if (this._vlOpr < 0)
                {
				    this.Erros.Add("Campo Valor da operação inválido.");
                }
				return this._vlOpr;
			}
			set { this._vlOpr = value; }
		}

        private decimal _vlBcIcms;
        /// <summary>
        /// Campo: VL_BC_ICMS | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor da parcela da "Base de cálculo do ICMS" referente à combinação de CST_ICMS x CFOP x Alíquota do ICMS. Valor da base de cálculo do ICMS,vide texto do arquivo digital (VL_BC_ICMS) = VL_OPR - VL_ICMS_ST. Validação: Se o valor da base de cálculo do ICMS (VL_BC_ICMS) for igual a zero, o CST_ICMS deve ser 30, 40, 41, 50, ou 60. Caso o texto do arquivo digital prevaleça, se CST_ICMS = 00, 10, 20, 70, 90 e o valor do ICMS for maior que zero, a base de cálculo (VL_BC_ICMS) informada deve ser maior que zero. Quando CST_ICMS = 51 e VL_ICMS for igual a zero, VL_BC_ICMS deve ser maior que zero.
        /// </summary>
        public virtual decimal VL_BC_ICMS
        {
			get
			{
                if (this._vlBcIcms < 0)
                {
				    this.Erros.Add("Campo Valor da base de cálculo do ICMS inválido.");
                }
				return this._vlBcIcms;
			}
			set { this._vlBcIcms = value; }
		}

        private decimal _vlIcms;
        /// <summary>
        /// Campo: VL_ICMS | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor do ICMS referente à combinação de CST_ICMS x CFOP x Alíquota do ICMS. Validação: Se o CST_ICMS da combinação = 00, 10 ou 20, o valor do ICMS tem que ser maior que zero.
        /// </summary>
        public virtual decimal VL_ICMS
        {
			get
			{
                if (this._vlIcms < 0)
                {
				    this.Erros.Add("Campo Valor do ICMS inválido.");
                }
				return this._vlIcms;
			}
			set { this._vlIcms = value; }
		}

        private decimal _vlBcIcmsSt;
        /// <summary>
        /// Campo: VL_BC_ICMS_ST | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor da parcela da "Base de cálculo do ICMS da substituição tributária" referente à combinação de CST_ICMS x CFOP x Alíquota do ICMS "Base de cálculo do ICMS da substituição tributária. Validação: Campo deve ser preenchido com zero caso a operação não esteja sujeita a incidência do ICMS  sob o regime da substituição tributária, em operações entre contribuintes.
        /// </summary>
        public virtual decimal VL_BC_ICMS_ST
        {
			get
			{
                if (this._vlBcIcmsSt < 0)
                {
				    this.Erros.Add("Campo Valor da base de cálculo do ICMS ST inválido.");
                }
				return this._vlBcIcmsSt;
			}
			set { this._vlBcIcmsSt = value; }
		}

        private decimal _vlIcmsSt;
        /// <summary>
        /// Campo: VL_ICMS_ST | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor do ICMS retido por substituição tributária. Validação: Campo deve ser preenchido com zero caso a operação não esteja sujeita a incidência do ICMS  sob o regime da substituição tributária, em operações entre contribuintes.
        /// </summary>
        public virtual decimal VL_ICMS_ST
        {
			get
			{
                if (this._vlIcmsSt < 0)
                {
				    this.Erros.Add("Campo Valor do ICMS ST inválido.");
                }
				return this._vlIcmsSt;
			}
			set { this._vlIcmsSt = value; }
		}

        private decimal _vlRedBc;
        /// <summary>
        /// Campo: VL_RED_BC | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Montante do Valor Reduzido da Base de Cálculo do ICMS. Valor retido na redução da base de cálculo do ICMS, quando o CST_ICMS tiver redução da base de cálculo. Exemplo: CST 20 e 70. Quando CST_ICMS = 10, 30 ou 60 e o VL_ICMS_ST for menor que o VL_ICMS_ST_RET da NFe, a diferença deve ser informada neste campo.
        /// </summary>
        public virtual decimal VL_RED_BC
        {
			get
			{
                // VL_RED_BC is written only for the CSTs matched below. For any other CST, or with
                // no CST at all, the stored value is ignored and 0 is returned. For example, with
                // 150.00 stored and CST "00", 0 goes out. With a matching CST, a value of zero or
                // less adds an error but is still returned.
                if (!string.IsNullOrEmpty(this._cstIcms))
                {
                    // The CST is read through CopiarTexto, and its result is compared with the
                    // two-character codes below.
                    string sCst = Helper.HelperString.CopiarTexto(this._cstIcms, 1, 3, true);
                    if (sCst == "20" || sCst == "70")
                    {
                        if (this._vlRedBc <= 0)
                        {
                            this.Erros.Add("Campo Valor da redução da base de cálculo do ICMS inválido ou igual a zero.");
                        }
                        return this._vlRedBc;
                    }
                }

				return 0;
			}
			set { this._vlRedBc = value; }
		}

        private decimal _vlIpi;
        /// <summary>
        /// Campo: VL_IPI | Tipo: N | Ocorrência: Obrigatório | Tamanho: (n-12,2) | Descrição: Valor do IPI referente à combinação de CST_ICMS x CFOP x Alíquota do ICMS
        /// </summary>
        public virtual decimal VL_IPI
        {
			get
			{
                if (this._vlIpi < 0)
                {
				    this.Erros.Add("Campo Valor do IPI inválido.");
                }
				return this._vlIpi;
			}
			set { this._vlIpi = value; }
		}

        /// <summary>
        /// Campo: COD_OBS | Tipo: C | Ocorrência: Obrigatório | Tamanho: 6 | Descrição: Código da observação do lançamento fiscal (campo 02 do Registro 0460)
        /// </summary>
        public virtual string COD_OBS { get; set; }

        /// <summary>
        /// Registro C191 do Speed Fiscal
        /// </summary>
        /// <see cref="IRegistroC191"/>
        public virtual IRegistroC191 RegistroC191 { get; set; }

        /// <summary>
        /// Cria uma instância de IRegistroC191
        /// </summary>
        public virtual void CriarRegistroC191()
        {
            // Each call replaces any C191 already held, so only the last one created is output and
            // counted.
            this.RegistroC191 = new RegistroC191Default();
        }

		  /// <summary>
		  /// Layout do registro
		  /// </summary>
		  /// <returns>Linha formatada com o conteúdo do registro</returns>
		  public override string Layout()
		  {
			  // Reading the properties here is what runs their checks. Calling Layout more than
			  // once adds the same errors again. ALIQ_ICMS is nullable and goes through the
			  // overload with the extra flag.
			  return (string.Empty
				  + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(CST_ICMS, 3, true, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(CFOP, 4)
				  + Formatos.FormatarNumericoSpedFiscal(ALIQ_ICMS, 6, 2, true, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_OPR, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_ICMS, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_BC_ICMS_ST, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_ICMS_ST, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_RED_BC, 0, 2, true)
				  + Formatos.FormatarNumericoSpedFiscal(VL_IPI, 0, 2, true)
				  + Formatos.FormatarAlfanumericoSpedFiscal(COD_OBS, 6, true, true)
				  + Formatos.Delimitador).Trim();

		  }

        /// <summary>
        /// Retorna o número de registros que tem dentro deste
        /// </summary>
        public override int Contador
        {
            // The count includes this record plus the C191 child, when one exists. With C191 set,
            // the total is base.Contador plus C191's own count.
            get { return base.Contador + (this.RegistroC191 == null ? 0 : this.RegistroC191.Contador); }
        }

    }
}
