using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Argumentos para o evento EcfDepoisEmitirSuprimento.
    /// </summary>
    public class EcfDepoisEmitirSuprimentoEventArgs : EventArgs
    {
        #region Propriedades

        /// <summary>
        /// Número de série da impressora fiscal. Retornado pelo método LeNumeroSerie.
        /// </summary>
        public string NumeroFabricacao { get; set; }
        /// <summary>
        /// Coo do cupom.
        /// </summary>
        public int Coo { get; set; }
        /// <summary>
        /// Data e hora do suprimento.
        /// </summary>
        public DateTime DataHora { get; set; }
        /// <summary>
        /// Gnf do cupom.
        /// </summary>
        public int Gnf { get; set; }
        /// <summary>
        /// Contador de reinicio de operação. Número de vezes que a reinicialização do sistema foi efetuada.
        /// </summary>
        public int Cer { get; set; }
        /// <summary>
        /// Grg do cupom.
        /// </summary>
        public int Grg { get; set; }
        /// <summary>
        /// Letra do número de fabricação.
        /// </summary>
        public string LetraMf { get; set; }
        /// <summary>
        /// Sigla que identifica o fabricante da impressora fiscal. Retornado pelo método LeModelo.
        /// </summary>
        public string Modelo { get; set; }
        /// <summary>
        /// Número do usuário da impressora no sistema.
        /// </summary>
        public int NumeroUsuario { get; set; }
        /// <summary>
        /// Valor de suprimento efetuado no caixa.
        /// </summary>
        public decimal ValorSuprimento { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor.
        /// </summary>
        public EcfDepoisEmitirSuprimentoEventArgs()
        {
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="numeroFabricacao">Número de série da impressora fiscal. Retornado pelo método LeNumeroSerie.</param>
        /// <param name="coo">Coo do cupom.</param>
        /// <param name="dataHora">Data e hora do suprimento.</param>
        /// <param name="gnf">Gnf do cupom.</param>
        /// <param name="cer">Contador de reinicio de operação. Número de vezes que a reinicialização do sistema foi efetuada.</param>
        /// <param name="grg">Grg do cupom.</param>
        /// <param name="letraMf">Letra do número de fabricação.</param>
        /// <param name="modelo">Sigla que identifica o fabricante da impressora fiscal. Retornado pelo método LeModelo.</param>
        /// <param name="numeroUsuario">Número do usuário da impressora no sistema.</param>
        /// <param name="valorSuprimento">Valor de suprimento efetuado no caixa.</param>
        public EcfDepoisEmitirSuprimentoEventArgs(
            string numeroFabricacao, int coo = 0, DateTime dataHora = new DateTime(), int gnf = 0, int cer = 0, int grg = 0,
            string letraMf = "", string modelo = "", int numeroUsuario = 0, decimal valorSuprimento = 0)
        {
            // NumeroFabricacao is required but not checked, so null passes through.
            NumeroFabricacao = numeroFabricacao;
            Coo = coo;
            // An omitted dataHora leaves DateTime.MinValue, which handlers cannot tell apart from
            // an explicit minimum date.
            DataHora = dataHora;
            Gnf = gnf;
            Cer = cer;
            Grg = grg;
            // Null becomes an empty string here, as in the sangria arguments; Modelo below gets no
            // such treatment.
            LetraMf = (letraMf != null) ? letraMf : string.Empty;
            Modelo = modelo;
            NumeroUsuario = numeroUsuario;
            // Zero is the default and no range check is made, so a top-up of zero or a negative
            // value is accepted.
            ValorSuprimento = valorSuprimento;
        }
    }
    #endregion
}
