/*
 * Holds the three inputs of a contract report, the issuing company, the contract and its text, and
 * offers a fluent builder for setting them.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.GestaoContratos.Reports
{
    public class RelatorioContrato
    {
        public RelatorioContrato(Pessoa empresa, GestaoContratoDto contrato, string conteudoContrato)
        {
            Empresa = empresa;
            Contrato = contrato;
            ConteudoContrato = conteudoContrato;
        }

        public RelatorioContrato() { }

        public Pessoa Empresa { get; set; }
        public GestaoContratoDto Contrato { get; set; }
        public string ConteudoContrato { get; set; }

        #region Builder

        public static RelatorioContrato Criar()
        {
            return new RelatorioContrato();
        }

        /// <summary>
        /// Sets the value on this instance, then returns a new copy, so in
        /// Criar().ComEmpresa(e).ComContrato(c) the final object carries both values.
        /// </summary>
        public RelatorioContrato ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public RelatorioContrato ComContrato(GestaoContratoDto contrato)
        {
            Contrato = contrato;
            return Build();
        }

        public RelatorioContrato ComConteudoContrato(string conteudo)
        {
            ConteudoContrato = conteudo;
            return Build();
        }

        /// <summary>
        /// Copies all three properties into a fresh instance, so later builder calls on the copy
        /// leave this one unchanged.
        /// </summary>
        protected RelatorioContrato Build()
        {
            return new RelatorioContrato(Empresa, Contrato, ConteudoContrato);
        }

        #endregion
    }
}
