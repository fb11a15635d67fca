/*
 * Builds the BCF line of the fiscal export file from a settlement date and fifteen decimal
 * amounts, and carries two child collections of Rcf and Xcf records. An instance starts empty from
 * Criar and is filled through the Com methods. Each Com method writes its value onto the instance
 * it is called on, then returns a new copy made by Build, so values pile up along a call chain.
 * ObterLinha then joins the type tag, the date and the amounts into one string. The child
 * collections are kept on the object but never written into that string.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    /// <summary>
    /// REGISTRO TIPO BCF
    /// Descrição - Bloco de dados consolidado pelos comprovantes de pagamentos do
    /// dia anterior. 
    /// No momento da baixa dos pagamentos do dia anterior o 
    /// contribuinte deverá gerar uma ou mais linhas do registro VDC - Resumo de 
    /// Comprovantes de Venda, com as consolidações obtidas a partir dos dados 
    /// dos BCF - Bloco de Comprovantes de Pagamento.
    /// OBS: Para os ECF, gerar todos os registros, exceto CCF, CCR, VDC, TDC E PDC.
    /// </summary>
    public class Bcf : Interfaces.IRegistro
    {
        /// <summary>
        /// Private, so instances start only from Criar. Until a Com method runs, the amounts are
        /// zero, DataBaixa is default(DateTime) and both collections are null.
        /// </summary>
        private Bcf() { }

        /// <summary>
        /// Used only by Build. Its parameters must stay in the same order as Build's arguments.
        /// Most of them are decimals, so swapping two would still compile and would quietly move
        /// values between fields.
        /// </summary>
        private Bcf(System.DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido, decimal receitatributavelcs1, decimal receitatributavelcs2, decimal receitatributavelirpj1, decimal receitatributavelirpj2, decimal receitatributavelirpj3, decimal receitatributavelirpj4, IEnumerable<Rcf> rcf, IEnumerable<Xcf> xcf)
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
            ReceitaTributavelCs1 = receitatributavelcs1;
            ReceitaTributavelCs2 = receitatributavelcs2;
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            Rcf = rcf;
            Xcf = xcf;
        }

        /// <summary>
        /// Fixed tag that ObterLinha writes first on the line.
        /// </summary>
        public string Tipo => "BCF";
        /// <summary>
        /// The protected setters are what the Com methods use to change an instance in place before
        /// Build copies it.
        /// </summary>
        public System.DateTime DataBaixa { get; protected set; }
        public decimal ValorBaixa { get; protected set; }
        public decimal ValorMulta { get; protected set; }
        public decimal ValorJuros { get; protected set; }
        public decimal ValorCofinsRetido { get; protected set; }
        public decimal ValorPisRetido { get; protected set; }
        public decimal ValorCslRetido { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public decimal ValorIrpjRetido { get; protected set; }
        public decimal ReceitaTributavelCs1 { get; protected set; }
        public decimal ReceitaTributavelCs2 { get; protected set; }
        public decimal ReceitaTributavelIrpj1 { get; protected set; }
        public decimal ReceitaTributavelIrpj2 { get; protected set; }
        public decimal ReceitaTributavelIrpj3 { get; protected set; }
        public decimal ReceitaTributavelIrpj4 { get; protected set; }
        /// <summary>
        /// Build passes these references on unchanged, so every copy in a chain shares the same
        /// enumerable object.
        /// </summary>
        public IEnumerable<Rcf> Rcf { get; protected set; }
        public IEnumerable<Xcf> Xcf { get; protected set; }

        /// <summary>
        /// Field order here fixes the column order of the line. ValorTotal comes before
        /// ValorDesconto and ValorIrpjRetido, not in the order the properties are named. Every
        /// amount goes through FormatarNumerico with 2 as its second argument, and the date goes
        /// through FormatarData.
        /// </summary>
        public string ObterLinha()
        {
            // Only DataBaixa and the fifteen decimals appear after the tag. Rcf and Xcf are left
            // out, so their lines must come from those records' own ObterLinha.
            return
                $"{Tipo}" +
                $"{Formatos.FormatarData(DataBaixa)}" +
                $"{Formatos.FormatarNumerico(ValorBaixa, 2)}" +
                $"{Formatos.FormatarNumerico(ValorMulta, 2)}" +
                $"{Formatos.FormatarNumerico(ValorJuros, 2)}" +
                $"{Formatos.FormatarNumerico(ValorCofinsRetido, 2)}" +
                $"{Formatos.FormatarNumerico(ValorPisRetido, 2)}" +
                $"{Formatos.FormatarNumerico(ValorCslRetido, 2)}" +
                $"{Formatos.FormatarNumerico(ValorTotal, 2)}" +
                $"{Formatos.FormatarNumerico(ValorDesconto, 2)}" +
                $"{Formatos.FormatarNumerico(ValorIrpjRetido, 2)}" +
                $"{Formatos.FormatarNumerico(ReceitaTributavelCs1, 2)}" +
                $"{Formatos.FormatarNumerico(ReceitaTributavelCs2, 2)}" +
                $"{Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2)}" +
                $"{Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2)}" +
                $"{Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2)}" +
                $"{Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2)}";
        }

        /// <summary>
        /// Makes a new Bcf from every current property, the collections included. The Com methods
        /// return this copy rather than the instance itself.
        /// </summary>
        protected Bcf Build() => new Bcf(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto, ValorIrpjRetido, ReceitaTributavelCs1, ReceitaTributavelCs2, ReceitaTributavelIrpj1, ReceitaTributavelIrpj2, ReceitaTributavelIrpj3, ReceitaTributavelIrpj4, Rcf, Xcf);

        /// <summary>
        /// Entry point of each chain. It always returns a fresh, empty instance.
        /// </summary>
        public static Bcf Criar() => new Bcf();

        /// <summary>
        /// Example: Criar().ComDataBaixa(d) sets d on the empty instance and returns a copy holding
        /// d. Calling .ComValorBaixa(10m) on that copy returns a further copy holding both d and
        /// 10m.
        /// </summary>
        public Bcf ComDataBaixa(System.DateTime databaixa)
        {
            DataBaixa = databaixa;

            return Build();
        }
        public Bcf ComValorBaixa(decimal valorbaixa)
        {
            ValorBaixa = valorbaixa;

            return Build();
        }
        public Bcf ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;

            return Build();
        }
        public Bcf ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;

            return Build();
        }
        public Bcf ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;

            return Build();
        }
        public Bcf ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;

            return Build();
        }
        public Bcf ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;

            return Build();
        }
        /// <summary>
        /// The total is stored as given and is not worked out from the other amounts. Callers must
        /// keep it consistent with them.
        /// </summary>
        public Bcf ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;

            return Build();
        }
        public Bcf ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }
        public Bcf ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;

            return Build();
        }
        public Bcf ComReceitaTributavelCs1(decimal receitatributavelcs1)
        {
            ReceitaTributavelCs1 = receitatributavelcs1;

            return Build();
        }
        public Bcf ComReceitaTributavelCs2(decimal receitatributavelcs2)
        {
            ReceitaTributavelCs2 = receitatributavelcs2;

            return Build();
        }
        public Bcf ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;

            return Build();
        }
        public Bcf ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;

            return Build();
        }
        public Bcf ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;

            return Build();
        }
        public Bcf ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;

            return Build();
        }        
        /// <summary>
        /// Stores the reference as given. A null or empty sequence is accepted here without any
        /// check.
        /// </summary>
        public Bcf ComRcf(IEnumerable<Rcf> rcf)
        {
            Rcf = rcf;

            return Build();
        }

        /// <summary>
        /// Same pattern as ComRcf. The returned copy shares the same Xcf sequence as the instance
        /// this method was called on.
        /// </summary>
        public Bcf ComXcf(IEnumerable<Xcf> xcf)
        {
            Xcf = xcf;

            return Build();
        }
    }
}
