/*
 * Holds the data a hospitalization report needs: the company, the hospitalization, its items, its
 * history entries and its executions. It can be filled through the five-argument constructor or
 * fluently. The fluent path starts from Criar and chains the Com methods, each returning a fresh
 * copy that holds every value set so far.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Modulo.Internacoes.ViewModels.Paineis;

namespace Otus.Modulo.Internacoes.Reports
{
    public class InternacaoRelatorio
    {
        public InternacaoRelatorio(Pessoa empresa, InternacaoDto internacao, IEnumerable<ItemDto> itens,
            IEnumerable<Historico> historicos, IEnumerable<ExecucaoDto> execucoes)
        {
            Empresa = empresa;
            Internacao = internacao;
            Itens = itens;
            Historicos = historicos;
            Execucoes = execucoes;
        }

        public InternacaoRelatorio()
        {
        }

        public Pessoa Empresa { get; set; }

        public InternacaoDto Internacao { get; set; }

        public IEnumerable<ItemDto> Itens { get; set; }

        public IEnumerable<Historico> Historicos { get; set; }

        public IEnumerable<ExecucaoDto> Execucoes { get; set; }

        public static InternacaoRelatorio Criar()
        {
            return new InternacaoRelatorio();
        }

        /// <summary>
        /// Each Com method writes to this instance before Build copies it, so the receiver and the
        /// returned object both hold the new value, and later calls on either one diverge from then
        /// on.
        /// </summary>
        public InternacaoRelatorio ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public InternacaoRelatorio ComInternacao(InternacaoDto internacao)
        {
            Internacao = internacao;
            return Build();
        }

        public InternacaoRelatorio ComItens(IEnumerable<ItemDto> itens)
        {
            Itens = itens;
            return Build();
        }

        public InternacaoRelatorio ComHistoricos(IEnumerable<Historico> historicos)
        {
            Historicos = historicos;
            return Build();
        }

        public InternacaoRelatorio ComExecucoes(IEnumerable<ExecucaoDto> execucoes)
        {
            Execucoes = execucoes;
            return Build();
        }

        /// <summary>
        /// Copies the five current property values into a new instance; the collections are passed
        /// by reference, so both instances share the same enumerables.
        /// </summary>
        protected InternacaoRelatorio Build()
        {
            return new InternacaoRelatorio(Empresa, Internacao, Itens, Historicos, Execucoes);
        }
    }
}
