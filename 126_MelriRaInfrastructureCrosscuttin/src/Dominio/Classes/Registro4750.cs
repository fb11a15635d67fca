/*
 * Builds one output line for record type 4750, which holds a tax situation code, an operation
 * value, a rate and a tax amount. Callers start from Criar and chain the Com methods. Each call
 * writes its field on the current object, then Build copies all four values into a new instance,
 * and that new instance is what the call returns. ObterLinha joins the type code and the fields in
 * declaration order, then appends Formatos.Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Composição da Soma do Produto &lt;=&gt; Serviço. Arquivo Contábil/Layout de Envio/Composição da Soma do Produto &lt;=&gt; Serviço
    /// </summary>
    public class Registro4750 : IRegistro
    {
        #region Campos

        public string Tipo => "4750";
        
        /// <summary>
        /// 3 Alfa , Informar a Situação Tributária sempre com três casas.
        /// </summary>
        public string SituacaoTributaria { get; protected set; }

        /// <summary>
        /// 13,2 Alfa, p.ex. ICMS = Base De Cálculo Por Alíquota.
        /// </summary>
        public decimal ValorOperacao { get; protected set; }

        /// <summary>
        /// 5,2 Alfa, Em Percentual.
        /// </summary>
        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// 13,2 Alfa, Valor Do Imposto No Produto.
        /// </summary>
        public decimal ValorImposto { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Leaves SituacaoTributaria null and the decimals at zero; only Criar reaches it.
        /// </summary>
        private Registro4750() { }

        private Registro4750(string situacaotributaria, decimal valoroperacao, decimal aliquota, decimal valorimposto)
        {
            SituacaoTributaria = situacaotributaria;
            ValorOperacao = valoroperacao;
            Aliquota = aliquota;
            ValorImposto = valorimposto;
        }

        #endregion

        #region METODOS DESSA PORRA AQUI QUE ESTÁ EM FORMATO DE CONSTRUTOR

        public static Registro4750 Criar()
        {
            return new Registro4750();
        }

        /// <summary>
        /// Copies every field, so any new property must be added to the constructor and here, or
        /// the chained calls will drop it.
        /// </summary>
        protected Registro4750 Build()
        {
            return new Registro4750(
                SituacaoTributaria, 
                ValorOperacao,
                Aliquota,
                ValorImposto
            );
        }

        public Registro4750 ComSituacaoTributaria(string situacaotributaria)
        {
            // The earlier object is changed as well: after a = Criar() and b = a.ComAliquota(12),
            // both a and b hold 12.
            SituacaoTributaria = situacaotributaria;
            return Build();
        }

        public Registro4750 ComValorOperacao(decimal valoroperacao)
        {
            ValorOperacao = valoroperacao;
            return Build();
        }

        public Registro4750 ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Registro4750 ComValorImposto(decimal valorimposto)
        {
            ValorImposto = valorimposto;
            return Build();
        }



        #endregion
        public string ObterLinha()
        {
            // The order of the concatenation sets the column order of the line, which starts with
            // "4750".
            return
                Formatos.FormatarAlfanumerico(Tipo, 0) + 
                Formatos.FormatarAlfanumerico(SituacaoTributaria, 0) +
                Formatos.FormatarNumerico(ValorOperacao, 2) +
                Formatos.FormatarNumerico(Aliquota, 2) +
                Formatos.FormatarNumerico(ValorImposto, 2) +
                Formatos.Delimitador;
        }
    }
}
