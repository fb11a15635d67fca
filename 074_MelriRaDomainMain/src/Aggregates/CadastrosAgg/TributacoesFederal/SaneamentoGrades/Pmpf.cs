using System;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson.Serialization.IdGenerators;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    /// <summary>
    /// Representa os valores de pmpf da tabela 19 da NT2013.005.
    /// </summary>
    public class Pmpf
    {
        /// <summary>
        /// Instancia uma nova instância da entidade do tipo <see cref="Pmpf"/>
        /// </summary>
        /// <returns>Retorna uma nova instância da entidade do tipo <see cref="Pmpf"/></returns>
        public static Pmpf Criar()
        {
            // Same as the empty constructor: pmpfCodigo and vMultiplo start at zero, both dates
            // start null.
            return new Pmpf();
        }
        #region Propriedades

        /// <summary>
        /// Código que representa o Pmpf
        /// </summary>
        public virtual int pmpfCodigo { get; set; }

        /// <summary>
        /// Obtém ou define o código do produto a ser verificado
        /// </summary>
        public virtual string prodCodigo { get; set; }

        /// <summary>
        /// Obtém ou define o Percentual de Redução do imposto de um dos procedimentos da tabela 09
        /// </summary>
        public virtual decimal pTrava { get; set; }

        /// <summary>
        /// Obtém ou define o Percentual de Redução do imposto informado por proceditmento da tabela 09
        /// </summary>
        public virtual decimal pTravaAjust { get; set; }

        /// <summary>
        /// Obtém ou define o Valor do Pauta Mínima do PMPF
        /// </summary>
        public virtual decimal vPmpf { get; set; }

        /// <summary>
        /// Obtém ou define o Valor da multiplo (Cópia de código) 
        /// </summary>
        public virtual int vMultiplo { get; set; }

        /// <summary>
        /// Obtém ou define o valor do Amparo Legal
        /// </summary>
        public virtual string amparoLegal { get; set; }

        /// <summary>
        /// Obtém ou define o valor de Inicio da Validade
        /// </summary>
        public virtual DateTime? dtVigenciaInicial { get; set; }

        /// <summary>
        /// Obtém ou define o valor do Final da Validade
        /// </summary>
        public virtual DateTime? dtVigenciaFinal { get; set; }
        #endregion

        #region Construtores

        /// <summary>
        /// Define os valores padrão da entidade, bem como as regras de normalização dos dados básicos.
        /// </summary>
        public Pmpf()
        {
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Define o valor do Código que representa o Pmpf
        /// </summary>
        public virtual Pmpf ComPmpfCodigo(int pmpfCodigo)
        {
            // Each Com method sets one field and returns this same instance for chaining; nothing
            // is checked, so a dtVigenciaFinal before dtVigenciaInicial, or negative percentages,
            // are kept as given.
            this.pmpfCodigo = pmpfCodigo;
            return this;
        }

        /// <summary>
        /// Define o valor do Código do produto a ser verificado
        /// </summary>
        public virtual Pmpf ComProdCodigo(string prodCodigo)
        {
            this.prodCodigo = prodCodigo;
            return this;
        }

        /// <summary>
        /// Define o valor do Percentual de Redução do imposto de um dos procedimentos da tabela 09
        /// </summary>
        public virtual Pmpf ComPTrava(decimal pTrava)
        {
            this.pTrava = pTrava;
            return this;
        }

        /// <summary>
        /// Define o valor do Percentual de Redução do imposto informado por proceditmento da tabela 09
        /// </summary>
        public virtual Pmpf ComPTravaAjust(decimal pTravaAjust)
        {
            this.pTravaAjust = pTravaAjust;
            return this;
        }

        /// <summary>
        /// Define o valor do Valor do Pauta Mínima do PMPF
        /// </summary>
        public virtual Pmpf ComVPmpf(decimal vPmpf)
        {
            this.vPmpf = vPmpf;
            return this;
        }

        /// <summary>
        /// Define o valor do Valor da multiplo (Cópia de código) 
        /// </summary>
        public virtual Pmpf ComVMultiplo(int vMultiplo)
        {
            this.vMultiplo = vMultiplo;
            return this;
        }

        /// <summary>
        /// Define o valor do Amparo Legal
        /// </summary>
        public virtual Pmpf ComAmparoLegal(string amparoLegal)
        {
            this.amparoLegal = amparoLegal;
            return this;
        }

        /// <summary>
        /// Define o valor de Inicio da Validade
        /// </summary>
        public virtual Pmpf ComDtVigenciaInicial(DateTime? dtVigenciaInicial)
        {
            this.dtVigenciaInicial = dtVigenciaInicial;
            return this;
        }

        /// <summary>
        /// Define o valor do Final da Validade
        /// </summary>
        public virtual Pmpf ComDtVigenciaFinal(DateTime? dtVigenciaFinal)
        {
            this.dtVigenciaFinal = dtVigenciaFinal;
            return this;
        }

        #endregion

        #region Operacoes

        /// <summary>
        /// Obtem chave concatenando os campos pmpfCodigo, prodCodigo, pTrava, pTravaAjust, vPmpf, vMultiplo, amparoLegal, dtVigenciaInicial, dtVigenciaFinal <see cref="Pmpf"/>
        /// </summary>
        public virtual string ObterChave()
        {
            // Unlike PisCofins, the decimals go through the default format, which keeps the scale:
            // a vPmpf of 4.5m writes "4.5" and 4.50m writes "4.50", so rows equal in value can
            // still give different keys.
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                    this.pmpfCodigo, this.prodCodigo, this.pTrava, this.pTravaAjust, this.vPmpf, this.vMultiplo, this.amparoLegal, this.dtVigenciaInicial, this.dtVigenciaFinal);
        }
        #endregion
    }
}
