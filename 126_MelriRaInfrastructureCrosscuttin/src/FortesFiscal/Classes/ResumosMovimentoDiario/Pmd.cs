namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ResumosMovimentoDiario
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

    /// <summary>
    /// Registro de processo
    /// </summary>
    public class Pmd : IRegistro
    {
        /// <summary>
        /// Empty start for Criar. CodigoProcesso stays null until it is set.
        /// </summary>
        private Pmd()
        {
        }

        private Pmd(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;
        }

        /// <summary>
        /// Identificador do tipo do registro
        /// </summary>
        public string Tipo => "PMD";
        /// <summary>
        /// Codigo do processo
        /// </summary>
        public string CodigoProcesso { get; protected set; }
        /// <summary>
        /// Obtém a linha do arquivo
        /// </summary>
        /// <returns>Linha do arquivo</returns>
        public string ObterLinha()
        {
            // PMD line: the record tag followed by the process code fitted to five characters.
            return this.Tipo + Formatos.FormatarAlfanumerico(this.CodigoProcesso, 5);
        }

        /// <summary>
        /// Build
        /// </summary>
        /// <returns>Construção da classe</returns>
        protected Pmd Build()
        {
            return new Pmd(
                this.CodigoProcesso);
        }

        /// <summary>
        /// Criar
        /// </summary>
        /// <returns>A nova classe</returns>
        public static Pmd Criar()
        {
            return new Pmd();
        }

        /// <summary>
        /// Codigo do processo
        /// </summary>
        /// <param name="codigoprocesso">Atribuição de CodigoProcesso</param>
        /// <returns>O Builder</returns>
        public Pmd ComCodigoProcesso(string codigoprocesso)
        {
            // Mutates the receiver and returns a new copy. Callers should keep the returned
            // object.
            this.CodigoProcesso = codigoprocesso;
            return this.Build();
        }
    }
}
