using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Argumentos para o evento EcfDepoisEmitirSangria.
    /// </summary>
    public class EcfDepoisEmitirSangriaEventArgs : EventArgs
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
        /// Data e hora da sangria.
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
        /// Valor de sangria efetuada no caixa.
        /// </summary>
        public decimal ValorSangria { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Construtor.
        /// </summary>
        public EcfDepoisEmitirSangriaEventArgs()
        {
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="numeroFabricacao">Número de série da impressora fiscal. Retornado pelo método LeNumeroSerie.</param>
        /// <param name="coo">Coo do cupom.</param>
        /// <param name="dataHora">Data e hora da sangria.</param>
        /// <param name="gnf">Gnf do cupom.</param>
        /// <param name="cer">Contador de reinicio de operação. Número de vezes que a reinicialização do sistema foi efetuada.</param>
        /// <param name="grg">Grg do cupom.</param>
        /// <param name="letraMf">Letra do número de fabricação.</param>
        /// <param name="modelo">Sigla que identifica o fabricante da impressora fiscal. Retornado pelo método LeModelo.</param>
        /// <param name="numeroUsuario">Número do usuário da impressora no sistema.</param>
        /// <param name="valorSangria">Valor de sangria efetuada no caixa.</param>
        public EcfDepoisEmitirSangriaEventArgs(
            string numeroFabricacao, int coo = 0, DateTime dataHora = new DateTime(), int gnf = 0, int cer = 0, int grg = 0,
            string letraMf = "", string modelo = "", int numeroUsuario = 0, decimal valorSangria = 0)
        {
            // NumeroFabricacao has no default and is stored as given, null included.
            NumeroFabricacao = numeroFabricacao;
            Coo = coo;
            // The default parameter is DateTime.MinValue, so an omitted timestamp reads as that
            // value, not as the current time.
            DataHora = dataHora;
            Gnf = gnf;
            Cer = cer;
            Grg = grg;
            // Only LetraMf is normalised: an explicit null becomes an empty string, so it is never
            // null after this constructor. The parameterless constructor leaves it null.
            LetraMf = (letraMf != null) ? letraMf : string.Empty;
            // Modelo is not normalised like LetraMf, so an explicit null is kept.
            Modelo = modelo;
            NumeroUsuario = numeroUsuario;
            // Stored as given; zero is the default and no sign or range check is made.
            ValorSangria = valorSangria;
        }
        #endregion
    }
}
