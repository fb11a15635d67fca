using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    /// <summary>
    /// One OVD line per operation code and value. It uses the same copy-on-each-Com builder as the
    /// other records.
    /// </summary>
    public class Ovd : IRegistro
    {

        /// <summary>
        /// Tipo de registro: OVD
        /// </summary>
        public string Tipo { get { return "OVD"; } }

        /// <summary>
        /// Código da operação conforme a tabela de operações.
        /// </summary>
        public string Codigo { get; protected set; }

        /// <summary>
        /// Valor total da operação. Para o último registro OVD da nota fiscal, somar o valor do item 1061 da nota fiscal.
        /// </summary>
        public decimal Valor { get; protected set; }

        /// <summary>
        /// Obtém a linha acompanhada do tipo para escrita do arquivo.
        /// </summary>
        public string ObterLinha()
        {
            // The layout is a 30-wide code followed by a numeric value passed 2 decimals. Changing
            // the order or width shifts the record.
            return
                Tipo +
                Formatos.FormatarAlfanumerico(Codigo, 30) +
                Formatos.FormatarNumerico(Valor, 2);
        }

        /// <summary>
        /// A field added to this record must be passed here as well, or the next Com call loses it.
        /// </summary>
        protected Ovd Build()
        {
            return new Ovd(
                Codigo,
                Valor
            );
        }

        private Ovd() { }

        private Ovd(
                string codigo,
                decimal valor
            )
        {
            this.Codigo = codigo;
            this.Valor = valor;
        }

        public static Ovd Criar()
        {
            return new Ovd();
        }

        public Ovd ComCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this.Build();
        }

        public Ovd ComValor(decimal valor)
        {
            this.Valor = valor;
            return this.Build();
        }
    }
}
