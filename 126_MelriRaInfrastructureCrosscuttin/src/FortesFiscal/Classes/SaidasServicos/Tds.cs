namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Registro de títulos a receber REC
    /// </summary>
    public class Tds : IRegistro
    {
        /// <summary>
        /// Empty start for Criar. The date starts as DateTime default, the values at zero, and
        /// Titulo and Bds at null.
        /// </summary>
        private Tds()
        {
        }

        /// <summary>
        /// Full-state constructor used only by Build. The Bds sequence reference is passed along as
        /// is, not enumerated.
        /// </summary>
        private Tds(string titulo, DateTime datavencimento, decimal valortitulo, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valorirrfretido, IEnumerable<Bds> bds)
        {
            this.Titulo = titulo;
            this.DataVencimento = datavencimento;
            this.ValorTitulo = valortitulo;
            this.ValorCofinsRetido = valorcofinsretido;
            this.ValorPisRetido = valorpisretido;
            this.ValorCslRetido = valorcslretido;
            this.ValorIrrfRetido = valorirrfretido;
            this.Bds = bds;
        }

        /// <summary>
        /// Identificador do tipo do registro
        /// </summary>
        public string Tipo => "TDS";
        /// <summary>
        /// Numero do titulo
        /// </summary>
        public string Titulo { get; protected set; }
        /// <summary>
        /// Data do vencimento do titulo
        /// </summary>
        public DateTime DataVencimento { get; protected set; }
        /// <summary>
        /// Valor do titulo
        /// </summary>
        public decimal ValorTitulo { get; protected set; }
        /// <summary>
        /// Valor do cofins retido
        /// </summary>
        public decimal ValorCofinsRetido { get; protected set; }
        /// <summary>
        /// Valor do pis retido
        /// </summary>
        public decimal ValorPisRetido { get; protected set; }
        /// <summary>
        /// Valor do retido CSL
        /// </summary>
        public decimal ValorCslRetido { get; protected set; }
        /// <summary>
        /// Valor do IRRF retido
        /// </summary>
        public decimal ValorIrrfRetido { get; protected set; }
        /// <summary>
        /// Lançamento
        /// </summary>
        public IEnumerable<Bds> Bds { get; protected set; }
        /// <summary>
        /// Obtém a linha do arquivo
        /// </summary>
        /// <returns>Linha do arquivo</returns>
        public string ObterLinha()
        {
            // Fixed layout for TDS: title padded or cut to 20 characters, the due date, then five
            // two-decimal values. The Bds entries are not written in this line, so whoever writes
            // the file must emit them separately.
            return
                this.Tipo +
                Formatos.FormatarAlfanumerico(this.Titulo, 20) +
                Formatos.FormatarData(this.DataVencimento) +
                Formatos.FormatarNumerico(this.ValorTitulo, 2) +
                Formatos.FormatarNumerico(this.ValorCofinsRetido, 2) +
                Formatos.FormatarNumerico(this.ValorPisRetido, 2) +
                Formatos.FormatarNumerico(this.ValorCslRetido, 2) +
                Formatos.FormatarNumerico(this.ValorIrrfRetido, 2);
        }

        /// <summary>
        /// Build
        /// </summary>
        /// <returns>Construção da classe</returns>
        protected Tds Build()
        {
            // Copies all fields, including the Bds reference. A field left out here would be reset
            // on the next builder step.
            return new Tds(
                this.Titulo,
                this.DataVencimento,
                this.ValorTitulo,
                this.ValorCofinsRetido,
                this.ValorPisRetido,
                this.ValorCslRetido,
                this.ValorIrrfRetido,
                this.Bds);
        }

        /// <summary>
        /// Criar
        /// </summary>
        /// <returns>A nova classe</returns>
        public static Tds Criar()
        {
            return new Tds();
        }

        /// <summary>
        /// Numero do titulo
        /// </summary>
        /// <param name="titulo">Atribuição de Titulo</param>
        /// <returns>O Builder</returns>
        public Tds ComTitulo(string titulo)
        {
            // Mutates the receiver and then returns a new snapshot. Callers should chain on the
            // returned object.
            this.Titulo = titulo;
            return this.Build();
        }

        /// <summary>
        /// Data do vencimento do titulo
        /// </summary>
        /// <param name="datavencimento">Atribuição de DataVencimento</param>
        /// <returns>O Builder</returns>
        public Tds ComDataVencimento(DateTime datavencimento)
        {
            this.DataVencimento = datavencimento;
            return this.Build();
        }

        /// <summary>
        /// Valor do titulo
        /// </summary>
        /// <param name="valortitulo">Atribuição de ValorTitulo</param>
        /// <returns>O Builder</returns>
        public Tds ComValorTitulo(decimal valortitulo)
        {
            this.ValorTitulo = valortitulo;
            return this.Build();
        }

        /// <summary>
        /// Valor do cofins retido
        /// </summary>
        /// <param name="valorcofinsretido">Atribuição de ValorCofinsRetido</param>
        /// <returns>O Builder</returns>
        public Tds ComValorCofinsRetido(decimal valorcofinsretido)
        {
            this.ValorCofinsRetido = valorcofinsretido;
            return this.Build();
        }

        /// <summary>
        /// Valor do pis retido
        /// </summary>
        /// <param name="valorpisretido">Atribuição de ValorPisRetido</param>
        /// <returns>O Builder</returns>
        public Tds ComValorPisRetido(decimal valorpisretido)
        {
            this.ValorPisRetido = valorpisretido;
            return this.Build();
        }

        /// <summary>
        /// Valor do retido CSL
        /// </summary>
        /// <param name="valorcslretido">Atribuição de ValorCslRetido</param>
        /// <returns>O Builder</returns>
        public Tds ComValorCslRetido(decimal valorcslretido)
        {
            this.ValorCslRetido = valorcslretido;
            return this.Build();
        }

        /// <summary>
        /// Valor do IRRF retido
        /// </summary>
        /// <param name="valorirrfretido">Atribuição de ValorIrrfRetido</param>
        /// <returns>O Builder</returns>
        public Tds ComValorIrrfRetido(decimal valorirrfretido)
        {
            this.ValorIrrfRetido = valorirrfretido;
            return this.Build();
        }

        /// <summary>
        /// Lançamento
        /// </summary>
        /// <param name="bds">Atribuição de Bds</param>
        /// <returns>O Builder</returns>
        public Tds ComBds(IEnumerable<Bds> bds)
        {
            // Keeps the given sequence reference. A lazily evaluated sequence is enumerated by
            // whoever reads Bds, not here.
            this.Bds = bds;
            return this.Build();
        }
    }
}
