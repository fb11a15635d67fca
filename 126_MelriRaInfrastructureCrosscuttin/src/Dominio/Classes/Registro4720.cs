using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// registro se assemelha a duplicatas ou a pagamentos parcelados
    /// Serve para informar as parcelas da venda, fazendo-se um vínculo com a forma de pagamento descrita no registro … 
    /// 4 Cobrança de Duplicatas, Registro 47/48/49 para empresas do “Lucro Real” e 79 Recebimentos por Cartões, para empresas do lucro Presumido
    /// </summary>
    public class Registro4720 : IRegistro
    {
        #region Campos

        /// <summary>
        /// The type code is always emitted first, followed by the due date and the amount.
        /// </summary>
        public string Tipo => "4720";

        /// <summary>
        /// 10 dd/mm/aaaa A data de vencimento da duplicata de cobrança.
        /// </summary>
        public DateTime Vencimento { get; protected set; }

        /// <summary>
        /// 14,2 numerica O Valor da duplicata de cobrança.
        /// </summary>
        public decimal Valor { get; protected set; }

        #endregion
        #region Construtores

        /// <summary>
        /// Private so records start only through Criar. Until ComVencimento is called, Vencimento
        /// is DateTime.MinValue.
        /// </summary>
        private Registro4720() { }

        private Registro4720(
            DateTime vencimento,
            decimal valor
        )
        {
            this.Vencimento = vencimento;
            this.Valor = valor;
        }

        #endregion

        #region METODOS DESSA PORRA AQUI QUE ESTÁ EM FORMATO DE CONSTRUTOR

        public static Registro4720 Criar()
        {
            return new Registro4720();
        }

        protected Registro4720 Build()
        {
            // Same copy as in the other record types. Both fields must be passed in declaration
            // order.
            return new Registro4720(
                Vencimento,
                Valor
            );
        }

        public Registro4720 ComVencimento(DateTime vencimento)
        {
            // Changes this instance as well as returning a copy.
            this.Vencimento = vencimento;
            return Build();
        }

        public Registro4720 ComValor(decimal valor)
        {
            this.Valor = valor;
            return Build();
        }
        
        #endregion

        /// <summary>
        /// The date is written as day/month/year with a four-digit year, e.g. 5 March 2024 becomes
        /// 05/03/2024, ten characters in all. The amount is written with two decimals.
        /// </summary>
        public string ObterLinha()
        {
            return
                Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarData(Vencimento, "dd/MM/yyyy") +
                Formatos.FormatarNumerico(Valor, 2) +
                Formatos.Delimitador;                
        }

    }
}
