using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    /// <summary>
    /// Classe que implementa o registro ONM, que contém os ajustes monetários relativos ao PIS e COFINS das notas fiscais do tipo “Aquisições de zona franca de Manaus ou área de livre comércio a pessoa residente ou domiciliada no Brasil ou no exterior”, “Notas fiscais de combustíveis” e “Aquisições por importação efetuada por pessoa física ou jurídica não equiparada a comercial industrial".
    /// </summary>
    public class Onm : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Used only by Build, which copies the four values into a fresh instance so that the
        /// returned record does not share state with the builder.
        /// </summary>
        private Onm(string numerodocumento, decimal valorpagopis, decimal valorpagocofins, string numeroatoconcessorio)
        {
            NumeroDocumento = numerodocumento;
            ValorPagoPis = valorpagopis;
            ValorPagoCofins = valorpagocofins;
            NumeroAtoConcessorio = numeroatoconcessorio;
        }

        /// <summary>
        /// Private, so the only way to obtain an empty record is Criar; every field starts at null
        /// or zero until a Com method sets it.
        /// </summary>
        private Onm()
        { }

        #endregion

        #region Membros de IRegistro

        /// <summary>
        /// Código do tipo de registro
        /// </summary>
        public string Tipo => "ONM";

        #endregion

        /// <summary>
        /// Código do tipo de documento
        /// </summary>
        public int TipoDocumento => 0;

        /// <summary>
        /// Número do documento
        /// </summary>
        public string NumeroDocumento { get; protected set; }

        /// <summary>
        /// Valor pago de PIS
        /// </summary>
        public decimal ValorPagoPis { get; protected set; }

        /// <summary>
        /// Valor pago de COFINS
        /// </summary>
        public decimal ValorPagoCofins { get; protected set; }

        /// <summary>
        /// Número do ato concessório, caso esteja no registro “NR”
        /// </summary>
        public string NumeroAtoConcessorio { get; protected set; }

        /// <summary>
        /// Gera a linha do registro a partir do tamanho de cada campo e o tipo de preenchimento, conforme o layout
        /// </summary>
        /// <returns>Linha do registro ONM</returns>
        public string ObterLinha()
        {
            // Field order and widths follow the layout and must not change: type, document type,
            // number in 10 positions, PIS and COFINS with 2 decimals, concession act in 11
            // positions.
            return Tipo +
                Formatos.FormatarInteiro(TipoDocumento) +
                Formatos.FormatarAlfanumerico(NumeroDocumento, 10) +
                Formatos.FormatarNumerico(ValorPagoPis, 2) +
                Formatos.FormatarNumerico(ValorPagoCofins, 2) +
                Formatos.FormatarAlfanumerico(NumeroAtoConcessorio, 11);
        }

        /// <summary>
        /// Each Com method sets the field on the current instance and then returns this copy. The
        /// receiver therefore also keeps the new value, and later calls on the copy do not affect
        /// the receiver.
        /// </summary>
        protected Onm Build() => new Onm(NumeroDocumento, ValorPagoPis, ValorPagoCofins, NumeroAtoConcessorio);

        /// <summary>
        /// Cria um registro Onm
        /// </summary>
        /// <returns>Registro Onm</returns>
        public static Onm Criar() => new Onm();

        /// <summary>
        /// Atribuí o número do documento
        /// </summary>
        /// <param name="numerodocumento">Número do documento</param>
        /// <returns>Registro Onm</returns>
        public Onm ComNumeroDocumento(string numerodocumento)
        {
            // Chained calls work on a new instance each time, so callers must keep the returned
            // object rather than the one Criar gave them.
            NumeroDocumento = numerodocumento;
            return Build();
        }

        /// <summary>
        /// Atribuí o valor pago de PIS
        /// </summary>
        /// <param name="valorpagopis">Valor pago de PIS</param>
        /// <returns>Registro Onm</returns>
        public Onm ComValorPagoPis(decimal valorpagopis)
        {
            // The value is stored as given; rounding to 2 decimals happens only when the line is
            // formatted.
            ValorPagoPis = valorpagopis;
            return Build();
        }

        /// <summary>
        /// Atribuí o Valor pago de COFINS
        /// </summary>
        /// <param name="valorpagocofins">Valor pago de COFINS</param>
        /// <returns>Registro Onm</returns>
        public Onm ComValorPagoCofins(decimal valorpagocofins)
        {
            ValorPagoCofins = valorpagocofins;
            return Build();
        }

        /// <summary>
        /// Atribuí o número do ato concessório
        /// </summary>
        /// <param name="numeroatoconcessorio">Número do ato concessório</param>
        /// <returns>Registro Onm</returns>
        public Onm ComNumeroAtoConcessorio(string numeroatoconcessorio)
        {
            NumeroAtoConcessorio = numeroatoconcessorio;
            return Build();
        }
    }
}
