using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    /// <summary>
    /// Classe que implementa o registro OVN, que contém as observações para o rateio do valor das notas fiscais do tipo “Aquisições de zona franca de Manaus ou área de livre comércio a pessoa residente ou domiciliada no Brasil ou no exterior”
    /// </summary>
    public class Ovn : IRegistro
    {
        /// <summary>
        /// Private, so records are started only through Criar, with Codigo null and Valor zero
        /// until set.
        /// </summary>
        private Ovn()
        { }

        private Ovn(string codigo, decimal valor)
        {
            Codigo = codigo;
            Valor = valor;
        }

        #region Membros de IRegistro

        /// <summary>
        /// Tipo de regitro
        /// </summary>
        public string Tipo => "OVN";

        #endregion

        /// <summary>
        /// Código da observação
        /// </summary>
        public string Codigo { get; protected set; }

        /// <summary>
        /// Valor
        /// </summary>
        public decimal Valor { get; protected set; }

        /// <summary>
        /// Gera a linha do registro a partir do tamanho de cada campo e o tipo de preenchimento, conforme o layout
        /// </summary>
        /// <returns>Linha do registro OVN</returns>
        public string ObterLinha()
        {
            // The layout fixes the order: type, code padded to 30 positions, then the value with 2
            // decimals.
            return Tipo +
                Formatos.FormatarAlfanumerico(Codigo, 30) +
                Formatos.FormatarNumerico(Valor, 2);
        }

        /// <summary>
        /// Returns a copy holding the current values; the instance the setter was called on keeps
        /// them too.
        /// </summary>
        protected Ovn Build() => new Ovn(Codigo, Valor);

        /// <summary>
        /// Cria um registro ovn
        /// </summary>
        /// <returns>Registro ovn</returns>
        public static Ovn Criar() => new Ovn();

        /// <summary>
        /// Atribuí o código da observação
        /// </summary>
        /// <param name="codigo">Código da observação</param>
        /// <returns>Registro ovn</returns>
        public Ovn ComCodigo(string codigo)
        {
            // Callers must continue from the returned copy, because each chained call produces a
            // separate instance.
            Codigo = codigo;
            return Build();
        }

        /// <summary>
        /// Atribuí o Valor
        /// </summary>
        /// <param name="valor">Valor</param>
        /// <returns>Registro ovn</returns>
        public Ovn ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }
    }
}
