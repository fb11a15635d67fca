using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    /// <summary>
    /// BDS apresenta informações relativas à baixa do título no documento de saída.
    /// </summary>
    public class Bds : Interfaces.IRegistro
    {
        #region Construtores

        private Bds() { }
        /// <summary>
        /// Sixteen scalar fields plus the Rds and Xds collections, in the exact order Build passes
        /// them. Many of them are adjacent decimals, so a shifted argument compiles and silently
        /// swaps columns in the output. The collections are shared by reference with the source
        /// instance.
        /// </summary>
        private Bds(DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido, decimal receitatributavelcsl1, decimal receitatributavelcsl2, decimal receitatributavelirpj1, decimal receitatributavelirpj2, decimal receitatributavelirpj3, decimal receitatributavelirpj4, IEnumerable<Rds> rds, IEnumerable<Xds> xds)
        {
            DataBaixa = databaixa;
            ValorBaixa = valorbaixa;
            ValorMulta = valormulta;
            ValorJuros = valorjuros;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorTotal = valortotal;
            ValorDesconto = valordesconto;
            ValorIrpjRetido = valorirpjretido;
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            Rds = rds;
            Xds = xds;
        }

        #endregion

        #region Classe

        /// <summary>
        /// The constant tag opens the BDS line. The child records are not part of it.
        /// </summary>
        public string Tipo { get { return "BDS"; } }
        /// <summary>
        /// Data da baixa do título da nota de serviço
        /// </summary>
        public DateTime DataBaixa { get; protected set; }
        /// <summary>
        /// Valor da baixa do título da nota de serviço
        /// </summary>
        public decimal ValorBaixa { get; protected set; }
        /// <summary>
        /// Valor da multa na baixa do título da nota de serviço
        /// </summary>
        public decimal ValorMulta { get; protected set; }
        /// <summary>
        /// Valor dos juros na baixa do título da nota de serviço
        /// </summary>
        public decimal ValorJuros { get; protected set; }
        /// <summary>
        /// Valor retido do COFINS no título baixado, da nota de serviço
        /// </summary>
        public decimal ValorCofinsRetido { get; protected set; }
        /// <summary>
        /// Valor retido do PIS no título baixado, da nota de serviço
        /// </summary>
        public decimal ValorPisRetido { get; protected set; }
        /// <summary>
        /// Valor retido do CSL no título baixado, da nota de serviço
        /// </summary>
        public decimal ValorCslRetido { get; protected set; }
        /// <summary>
        /// Valor total do título baixado, da nota de serviço
        /// </summary>
        public decimal ValorTotal { get; protected set; }
        /// <summary>
        /// Valor de desconto registrado na baixa do título, da nota de serviço
        /// </summary>
        public decimal ValorDesconto { get; protected set; }
        /// <summary>
        /// Valor retido de IRPJ no título baixado, da nota de serviço
        /// </summary>
        public decimal ValorIrpjRetido { get; protected set; }
        /// <summary>
        /// Receita Tributável para CSL, primeiro campo, da nota de serviço
        /// </summary>
        public decimal ReceitaTributavelCsl1 { get; protected set; }
        /// <summary>
        /// Receita Tributável para CSL, segundo campo, da nota de serviço
        /// </summary>
        public decimal ReceitaTributavelCsl2 { get; protected set; }
        /// <summary>
        /// Receita Tributável para IRPJ, primeiro campo, da nota de serviço
        /// </summary>
        public decimal ReceitaTributavelIrpj1 { get; protected set; }
        /// <summary>
        /// Receita Tributável para IRPJ, segundo campo, da nota de serviço
        /// </summary>
        public decimal ReceitaTributavelIrpj2 { get; protected set; }
        /// <summary>
        /// Receita Tributável para IRPJ, terceiro campo, da nota de serviço
        /// </summary>
        public decimal ReceitaTributavelIrpj3 { get; protected set; }
        /// <summary>
        /// Receita Tributável para IRPJ, quarto campo, da nota de serviço
        /// </summary>
        public decimal ReceitaTributavelIrpj4 { get; protected set; }
        /// <summary>
        /// Nó RDS, se presente no documento de saída
        /// </summary>
        public IEnumerable<Rds> Rds { get; protected set; }
        /// <summary>
        /// Nó XDS, se presente no documento de saída
        /// </summary>
        public IEnumerable<Xds> Xds { get; protected set; }

        #endregion

        #region Interface IRegistro
        /// <summary>
        /// Builds the BDS line in fixed layout order: the tag, the settlement date, then fifteen
        /// monetary fields, each with 2 decimal places. The order is: settlement, fine, interest,
        /// withheld COFINS, PIS and CSL, total, discount, withheld IRPJ, the two CSL
        /// taxable-revenue fields and the four IRPJ taxable-revenue fields. Rds and Xds are not
        /// rendered here and must be written by the caller. Any field that was never set is written
        /// as 0, or as DateTime.MinValue for the date.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
            Formatos.FormatarData(DataBaixa) +
            Formatos.FormatarNumerico(ValorBaixa, 2) +
            Formatos.FormatarNumerico(ValorMulta, 2) +
            Formatos.FormatarNumerico(ValorJuros, 2) +
            Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
            Formatos.FormatarNumerico(ValorPisRetido, 2) +
            Formatos.FormatarNumerico(ValorCslRetido, 2) +
            Formatos.FormatarNumerico(ValorTotal, 2) +
            Formatos.FormatarNumerico(ValorDesconto, 2) +
            Formatos.FormatarNumerico(ValorIrpjRetido, 2) +
            Formatos.FormatarNumerico(ReceitaTributavelCsl1, 2) +
            Formatos.FormatarNumerico(ReceitaTributavelCsl2, 2) +
            Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2) +
            Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2) +
            Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2) +
            Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2);
        }

        #endregion

        #region Builder

        /// <summary>
        /// Copies all eighteen fields into a new Bds. When a field is added, this call, the
        /// constructor and ObterLinha must change together.
        /// </summary>
        protected Bds Build()
        {
            return new Bds(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto, ValorIrpjRetido, ReceitaTributavelCsl1, ReceitaTributavelCsl2, ReceitaTributavelIrpj1, ReceitaTributavelIrpj2, ReceitaTributavelIrpj3, ReceitaTributavelIrpj4, Rds, Xds);
        }

        /// <summary>
        /// Entry point of the builder. DataBaixa starts at DateTime.MinValue, every amount starts
        /// at 0, and both collections start as null.
        /// </summary>
        public static Bds Criar()
        {
            return new Bds();
        }

        /// <summary>
        /// Assigns to this instance before copying, so the receiver changes as well. Keep only the
        /// returned object when chaining.
        /// </summary>
        public Bds ComDataBaixa(DateTime databaixa)
        {
            DataBaixa = databaixa;
            return Build();
        }
        public Bds ComValorBaixa(decimal valorbaixa)
        {
            ValorBaixa = valorbaixa;
            return Build();
        }
        public Bds ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }
        public Bds ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }
        public Bds ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }
        public Bds ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }
        public Bds ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }
        public Bds ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }
        public Bds ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }
        public Bds ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;
            return Build();
        }
        public Bds ComReceitaTributavelCsl1(decimal receitatributavelcsl1)
        {
            ReceitaTributavelCsl1 = receitatributavelcsl1;
            return Build();
        }
        public Bds ComReceitaTributavelCsl2(decimal receitatributavelcsl2)
        {
            ReceitaTributavelCsl2 = receitatributavelcsl2;
            return Build();
        }
        public Bds ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }
        public Bds ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }
        public Bds ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }
        public Bds ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }
        /// <summary>
        /// The Rds reference is stored without copying, and null is accepted.
        /// </summary>
        public Bds ComRds(IEnumerable<Rds> rds)
        {
            Rds = rds;
            return Build();
        }
        /// <summary>
        /// The Xds reference is stored without copying, and null is accepted.
        /// </summary>
        public Bds ComXds(IEnumerable<Xds> xds)
        {
            Xds = xds;
            return Build();
        }
        #endregion
    }
}
