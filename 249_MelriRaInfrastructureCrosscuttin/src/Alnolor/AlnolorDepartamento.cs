/*
 * Builds a department record for the Alnolor scale file: Criar gives an empty instance, ComCodigo
 * and ComDescricao set fields and return it, Build copies both into a new object, and Layout
 * writes the code, then the description.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    /// <summary>
    /// Departamento do item do arquivo da balança do tipo Alnolor.
    /// </summary>
    public class AlnolorDepartamento : Registro, IAlnolorDepartamento
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private AlnolorDepartamento()
        {
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        private AlnolorDepartamento(int codigo, string descricao)
        {
            this.Codigo = codigo;
            this.Descricao = descricao;
        }

        /// <summary>
        /// Código.
        /// </summary>
        public int Codigo { get; protected set; }

        /// <summary>
        /// Descrição.
        /// </summary>
        public string Descricao { get; protected set; }

        /// <inheritdoc />
        public override string REG => string.Empty;

        /// <inheritdoc />
        public static AlnolorDepartamento Criar()
        {
            return new AlnolorDepartamento();
        }

        /// <inheritdoc />
        public AlnolorDepartamento ComCodigo(int codigo)
        {
            // Codigo is an int, and BalancaArquivoAlnolorDepartamento orders records by it
            // numerically.
            this.Codigo = codigo;

            return this;
        }

        /// <inheritdoc />
        public AlnolorDepartamento ComDescricao(string descricao)
        {
            this.Descricao = descricao;

            return this;
        }

        /// <inheritdoc />
        public AlnolorDepartamento Build()
        {
            // The result is independent of the builder, so further Com* calls leave it unchanged.
            return new AlnolorDepartamento(this.Codigo, this.Descricao);
        }

        public override string Layout()
        {
            // The code goes through FormatarNumericoBalanca with width 2 and then CopiarTexto with
            // Sentido.Esquerda, 2; the description gets width 40, ten less than the item record
            // uses.
            return HelperString.CopiarTexto(Formatos.FormatarNumericoBalanca(this.Codigo, 2), Sentido.Esquerda, 2) + Formatos.FormatarAlfanumericoBalanca(this.Descricao, 40);
        }
    }
}
