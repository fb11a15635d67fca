/*
 * Holds the company, rental DTO and contract text for a rental contract report. It can be built
 * with the three-argument constructor or a fluent chain that starts at Criar. Each Com method sets
 * its property on the current instance, then returns a new instance that carries all three current
 * values.
 */
using Otus.Infraestrutura.Models.Sessoes;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;

namespace Otus.Modulo.Locacoes.Reports
{
    public class LocacaoRelatorioContrato
    {
        public LocacaoRelatorioContrato(Pessoa empresa, LocacaoDto locacao, string conteudoContrato)
        {
            this.Empresa=empresa;
            this.Locacao=locacao;
            this.ConteudoContrato = conteudoContrato;
        }

        public LocacaoRelatorioContrato()
        {
        }

        public Pessoa Empresa { get; set; }

        public LocacaoDto Locacao { get; set; }

        public string ConteudoContrato { get; set; }

        #region builder methods
        public static LocacaoRelatorioContrato Criar()
        {
            return new LocacaoRelatorioContrato();
        }

        public LocacaoRelatorioContrato ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public LocacaoRelatorioContrato ComLocacao(LocacaoDto locacao)
        {
            Locacao = locacao;
            return Build();
        }

        public LocacaoRelatorioContrato ComConteudoContrato(string conteudo)
        {
            ConteudoContrato = conteudo;
            return Build();
        }

        /// <summary>
        /// Copies the three property values into a new instance; the Pessoa and LocacaoDto objects
        /// are shared by reference, not cloned, and the instance the Com method was called on keeps
        /// its change.
        /// </summary>
        protected LocacaoRelatorioContrato Build()
        {
            return new LocacaoRelatorioContrato(Empresa, Locacao, ConteudoContrato);
        }

        #endregion
    }
}
