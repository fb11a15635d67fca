using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades
{
    /// <summary>
    /// Aggregate: VO (Value Object) - Entity
    /// Aggregate.Model: Convenio
    /// </summary>
    public partial class Convenio
    {
        #region Declaraçao de Propriedades

        /// <summary>
        /// Número do Convenio
        /// Campo: convId, Tipo: Int, Regra: Obrigatório
        /// </summary>
        public virtual int convId { get; set; }
        
        /// <summary>
        /// Campo: convNome, Tipo: String, Regra: Obrigatório
        /// </summary>
        public virtual string convNome { get; set; }
        
        /// <summary>
        /// Campo: descricao, Tipo: String, Regra: Obrigatório
        /// </summary>
        public virtual string descricao { get; set; }
        
        /// <summary>
        /// Campo: dtVigIni, Tipo: DateTime, Regra: Opcional
        /// </summary>
        public virtual DateTime? dtVigIni { get; set; }
        
        /// <summary>
        /// Campo: dtVigFin, Tipo: DateTime, Regra: Opcional
        /// </summary>
        public virtual DateTime? dtVigFin { get; set; }
        
        /// <summary>
        /// Campo: isento, Tipo: String, Regra: Obrigatório
        /// </summary>
        public virtual string isento { get; set; }
        
        /// <summary>
        /// Campo: subsTrib, Tipo: String, Regra: Obrigatório
        /// </summary>
        public virtual string subsTrib { get; set; }
        
        /// <summary>
        /// Campo: respTrib, Tipo: String, Regra: Obrigatório
        /// </summary>
        public virtual string respTrib { get; set; }
        
        /// <summary>
        /// Campo: aliqIcmsInterestadual, Tipo: Decimal, Regra: Obrigatório
        /// </summary>
        public virtual decimal aliqIcmsInterestadual { get; set; }
        
        /// <summary>
        /// Campo: redBcInterestadual, Tipo: Decimal, Regra: Obrigatório
        /// </summary>
        public virtual decimal redBcInterestadual { get; set; }
        
        /// <summary>
        /// Campo: AliqEfetiva, Tipo: Decimal, Regra: Obrigatório
        /// </summary>
        public virtual decimal AliqEfetiva { get; set; }
        
        /// <summary>
        /// Campo: iva, Tipo: Decimal, Regra: Obrigatório
        /// </summary>
        public virtual decimal iva { get; set; }
        #endregion
        
        #region Funçoes

        /// <summary>
        /// Método de criação da entidade Convenio
        /// </summary>
        /// <returns>Convenio</returns>
        public static Convenio Criar()
        {
            // Creates an instance with every property at its default: zero for decimals and the
            // id, null for strings and dates. Chain the Com* methods to fill it in.
            return new Convenio();
        }

        #endregion

        #region Métodos Relacionados as propriedades

        /// <summary>
        /// Id do Convenio
        //Alias: convId
        /// </summary>
        /// <param name="convId">int</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComConvId(int convId)
        {
            // Each Com* setter stores its argument as given, without validation, and returns the
            // same instance so calls can be chained.
            this.convId = convId;

            return this;
        }
        /// <summary>
        /// Nome do Convenio
        //Alias: convNome
        /// </summary>
        /// <param name="convNome">string</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComConvNome(string convNome)
        {
            this.convNome = convNome;

            return this;
        }
        /// <summary>
        /// Descrição conforme Ato Cotepe
        //Alias: descricao
        /// </summary>
        /// <param name="descricao">string</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComDescricao(string descricao)
        {
            this.descricao = descricao;

            return this;
        }
        /// <summary>
        /// Data de início da validade do enquadramento
        //Alias: dtVigIni
        /// </summary>
        /// <param name="dtVigIni">DateTime?</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComDtVigIni(DateTime? dtVigIni)
        {
            // A null start date is stored as is and contributes nothing to the key from
            // ObterChave.
            this.dtVigIni = dtVigIni;

            return this;
        }
        /// <summary>
        /// Data de fim da validade do enquadramento
        //Alias: dtVigFin
        /// </summary>
        /// <param name="dtVigFin">DateTime?</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComDtVigFin(DateTime? dtVigFin)
        {
            // A null end date also adds nothing to the key, so an open-ended validity and a
            // missing date look the same in the key.
            this.dtVigFin = dtVigFin;

            return this;
        }
        /// <summary>
        /// Codigo de Enquadramento da obtenção da isenção do ICMS/ST
        //Alias: isento
        /// </summary>
        /// <param name="isento">string</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComIsento(string isento)
        {
            // Null and empty text give the same key, because interpolation writes nothing for
            // either.
            this.isento = isento;

            return this;
        }
        /// <summary>
        /// Codigo de Enquadramento da operação substituídas tributariamente
        //Alias: subsTrib
        /// </summary>
        /// <param name="subsTrib">string</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComSubsTrib(string subsTrib)
        {
            this.subsTrib = subsTrib;

            return this;
        }
        /// <summary>
        /// Codigo de Enquadramento da operação responsabilizada pelo recolhimento do imposto
        //Alias: respTrib
        /// </summary>
        /// <param name="respTrib">string</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComRespTrib(string respTrib)
        {
            this.respTrib = respTrib;

            return this;
        }
        /// <summary>
        /// Percentual da alíquota interna do ICMS nas operações interestaduais com mercadorias e bens
        //Alias: aliqIcmsInterestadual
        /// </summary>
        /// <param name="aliqIcmsInterestadual">decimal</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComAliqIcmsInterestadual(decimal aliqIcmsInterestadual)
        {
            this.aliqIcmsInterestadual = aliqIcmsInterestadual;

            return this;
        }
        /// <summary>
        /// Percentual da redução da base de cálculo nas operações interestaduais com mercadorias e bens
        //Alias: redBcInterestadual
        /// </summary>
        /// <param name="redBcInterestadual">decimal</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComRedBcInterestadual(decimal redBcInterestadual)
        {
            this.redBcInterestadual = redBcInterestadual;

            return this;
        }
        /// <summary>
        /// Percentual da alíquota efetiva nas operações interestaduais com mercadorias e bens
        //Alias: AliqEfetiva
        /// </summary>
        /// <param name="aliqEfetiva">decimal</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComAliqEfetiva(decimal aliqEfetiva)
        {
            this.AliqEfetiva = aliqEfetiva;

            return this;
        }
        /// <summary>
        /// Percentual do IVA – Índice de Valor Agregado
        //Alias: iva
        /// </summary>
        /// <param name="iva">decimal</param>
        /// <returns>Convenio</returns>
        public virtual Convenio ComIva(decimal iva)
        {
            this.iva = iva;

            return this;
        }
        #endregion

        #region Metodos da entidade
        /// <summary>
        /// Método para obter chave da entidade Convenio
        /// </summary>
        public virtual string ObterChave()
        {
            // Fields are joined with no separator, so different values can produce the same key:
            // convId 1 with convNome "23" and convId 12 with convNome "3" both begin "123". Dates
            // and decimals use the current culture, so the same record can give different keys on
            // machines with different regional settings. Decimals also keep their scale, so 12.0
            // and 12.00 give different keys.
            return $@"{convId}{convNome}{descricao}{dtVigIni}{dtVigFin}{isento}{subsTrib}{respTrib}{aliqIcmsInterestadual}{redBcInterestadual}{AliqEfetiva}{iva}";
        }
        #endregion
        
        /// <summary>
        /// Construtor padrão de criação da entidade
        /// </summary>
        public Convenio()
        {
            // Principal is declared in another part of this partial class and runs on every
            // construction, including through Criar.
            Principal();
        }
    }
}
