/*
 * Holds one record of type 7620 describing a component product: code, quantity, unit value, total,
 * leaving date and the 7630 records tied to it. It follows the same Criar and Com chain as the
 * other records. The total has no Com method, because Build always recomputes it from unit value
 * and quantity. ObterLinha writes only the component's own fields.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7620 : IRegistro
    {
        private Registro7620() { }

        private Registro7620(string codigoprodutocomponente, decimal quantidadeprodutocomponente, decimal valorunitarioprodutocomponente, decimal valortotalprodutocomponente, DateTime datasaidaprodutocomponente,IEnumerable<Registro7630> registro7630)
        {
            CodigoProdutoComponente = codigoprodutocomponente;
            QuantidadeProdutoComponente = quantidadeprodutocomponente;
            ValorUnitarioProdutoComponente = valorunitarioprodutocomponente;
            ValorTotalProdutoComponente = valortotalprodutocomponente;
            DataSaidaProdutoComponente = datasaidaprodutocomponente;
            Registro7630 = registro7630;
        }

        public string Tipo { get { return "7620"; } }

        public string CodigoProdutoComponente { get; protected set; }

        public decimal QuantidadeProdutoComponente { get; protected set; }

        public decimal ValorUnitarioProdutoComponente { get; protected set; }

        /// <summary>
        /// Set only by the constructor. On an object returned from Build it always equals
        /// ValorUnitarioProdutoComponente times QuantidadeProdutoComponente.
        /// </summary>
        public decimal ValorTotalProdutoComponente { get; protected set; }

        public DateTime DataSaidaProdutoComponente { get; protected set; }

        public IEnumerable<Registro7630> Registro7630 { get; protected set; }

        public static Registro7620 Criar()
        {
            return new Registro7620();
        }

        protected Registro7620 Build()
        {
            // The total is derived here rather than copied: quantity 2.5 and unit value 4.00 give
            // 10.00. Com methods change the receiver before calling Build, so only the object
            // returned here carries the recomputed total.
            return new Registro7620(CodigoProdutoComponente, QuantidadeProdutoComponente, ValorUnitarioProdutoComponente, ValorUnitarioProdutoComponente * QuantidadeProdutoComponente, DataSaidaProdutoComponente, Registro7630);
        }

        public Registro7620 ComCodigoProdutoComponente(string codigoprodutocomponente)
        {
            CodigoProdutoComponente = codigoprodutocomponente;
            return Build();
        }
        public Registro7620 ComQuantidadeProdutoComponente(decimal quantidadeprodutocomponente)
        {
            QuantidadeProdutoComponente = quantidadeprodutocomponente;
            return Build();
        }
        public Registro7620 ComValorUnitarioProdutoComponente(decimal valorunitarioprodutocomponente)
        {
            ValorUnitarioProdutoComponente = valorunitarioprodutocomponente;
            return Build();
        }       
        public Registro7620 ComDataSaidaProdutoComponente(DateTime datasaidaprodutocomponente)
        {
            DataSaidaProdutoComponente = datasaidaprodutocomponente;
            return Build();
        }
        public Registro7620 ComRegistro7630(IEnumerable<Registro7630> registro7630)
        {
            Registro7630 = registro7630;
            return Build();
        }

        public string ObterLinha()
        {
            // Quantity and unit value go through FormatarNumerico with 6 and the total with 2. The
            // date goes through FormatarData with the dd/MM/yyyy pattern. The 7630 children are
            // not written.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarAlfanumerico(CodigoProdutoComponente, 0) + Formatos.FormatarNumerico(QuantidadeProdutoComponente, 6) + Formatos.FormatarNumerico(ValorUnitarioProdutoComponente, 6) + Formatos.FormatarNumerico(ValorTotalProdutoComponente, 2) + Formatos.FormatarData(DataSaidaProdutoComponente, "dd/MM/yyyy") + Formatos.Delimitador;
        }
    }
}
