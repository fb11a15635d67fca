/*
 * Holds a company and its purchase-suggestion list for a printed report, built either through the
 * two-argument constructor or by chaining Criar, ComEmpresa and ComSugestaoCompra.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Entradas.SugestaoCompra;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.SugestaoCompras.Reports
{
    public class SugestaoCompraImpresso
    {
        public SugestaoCompraImpresso(Pessoa empresa, IEnumerable<SugestaoCompraDto> sugestaoCompra)
        {
            Empresa = empresa;
            SugestoesCompra = sugestaoCompra;
        }

        public SugestaoCompraImpresso()
        {

        }

        public Pessoa Empresa { get; set; }
        public IEnumerable<SugestaoCompraDto> SugestoesCompra { get; set; }

        public static SugestaoCompraImpresso Criar()
        {
            return new SugestaoCompraImpresso();
        }

        /// <summary>
        /// Sets Empresa on this instance, then returns a new instance from Build, so chaining keeps
        /// earlier values: Criar().ComEmpresa(e).ComSugestaoCompra(s) ends with both set.
        /// </summary>
        public SugestaoCompraImpresso ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public SugestaoCompraImpresso ComSugestaoCompra(IEnumerable<SugestaoCompraDto> sugestaoCompra)
        {
            SugestoesCompra = sugestaoCompra;
            return Build();
        }

        /// <summary>
        /// Returns a new instance that holds the same two references as this one.
        /// </summary>
        protected SugestaoCompraImpresso Build()
        {
            return new SugestaoCompraImpresso(Empresa, SugestoesCompra);
        }
    }
}
