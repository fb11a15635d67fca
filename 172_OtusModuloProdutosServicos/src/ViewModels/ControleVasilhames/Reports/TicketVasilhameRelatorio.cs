/*
 * Holds the data behind the container ticket: company, product, quantity and print timestamp. It
 * can be filled through the constructor or through a fluent chain starting at Criar. In that
 * chain, each Com method sets one value on the current instance and returns a fresh copy from
 * Build, so values accumulate along the chain and the timestamp is taken again at every step.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames.Reports
{
    public class TicketVasilhameRelatorio
    {
        public Pessoa Empresa { get; set; }
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; set; }
        public decimal QuantidadeAAjustar { get; set; }
        public DateTime DataHoraImpressao { get; set; }

        public TicketVasilhameRelatorio(Pessoa empresa, ProdutoServicoEmpresaDto produtoServicoEmpresa,
            decimal quantidadeAAjustar)
        {
            Empresa = empresa;
            ProdutoServicoEmpresa = produtoServicoEmpresa;
            QuantidadeAAjustar = quantidadeAAjustar;
            // DateTime.Now gives local time at construction; the parameterless constructor leaves
            // it at default(DateTime).
            DataHoraImpressao = DateTime.Now;
        }

        public TicketVasilhameRelatorio()
        {
        }

        public static TicketVasilhameRelatorio Criar()
        {
            return new TicketVasilhameRelatorio();
        }

        public TicketVasilhameRelatorio ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;

            return Build();
        }

        public TicketVasilhameRelatorio ComProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            ProdutoServicoEmpresa = produtoServicoEmpresa;

            return Build();
        }

        public TicketVasilhameRelatorio ComQuantidadeAAjustar(decimal quantidadeAAjustar)
        {
            QuantidadeAAjustar = quantidadeAAjustar;

            return Build();
        }

        /// <summary>
        /// Goes through the full constructor, so the copy carries a new DataHoraImpressao.
        /// </summary>
        protected TicketVasilhameRelatorio Build()
        {
            return new TicketVasilhameRelatorio(Empresa, ProdutoServicoEmpresa, QuantidadeAAjustar);
        }
    }
}
