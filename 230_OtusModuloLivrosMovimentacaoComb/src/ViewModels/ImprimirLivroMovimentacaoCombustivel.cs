/*
 * Carries what printing a fuel-movement book needs: the month, the product reference, the dates of
 * the opening and closing terms, the capacity, the fuels, the folha numbers and which of the three
 * parts to print.
 */
using System;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class ImprimirLivroMovimentacaoCombustivel
    {
        public DateTime Data { get; set; }

        public string ProdutoServicoEmpresaReferencia { get; set; }

        public DateTime DataAbertura { get; set; }

        public DateTime DataFechamento { get; set; }

        public int NumeroOrdem { get; set; }

        public string Distribuidora { get; set; }

        public Decimal CapacidadeNominal { get; set; }

        public string Combustiveis { get; set; }

        /// <summary>
        /// Read from DadosSistema.EmpresaLogada on every access, not stored on the object.
        /// </summary>
        public Pessoa Pessoa { get { return DadosSistema.EmpresaLogada; } }

        public int NumeroFolhas { get; set; }

        public int NumeroFolhaInicial { get; set; }

        public int NumeroFolhaFinal { get; set; }

        public bool ImprimirAbertura { get; set; }

        public bool ImprimirFechamento { get; set; }

        public bool ImprimirFolhas { get; set; }
    }
}
