/*
 * Holds the company, lodging and person a report reads, filled either by the three-argument
 * constructor or by a chain that starts at Criar. Each Com method first sets its value on the
 * current instance, then returns a new instance built from all three values, so later calls in the
 * chain work on that new object.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.Hospedagens.Reports
{
    public class HospedagemRelatorio
    {
        /* Construtor da classe que representa a fonte de dados do relatório. */
        public HospedagemRelatorio(Pessoa empresa, HospedagemDto hospedagem, PessoaDto pessoa)
        {
            Empresa = empresa;
            Hospedagem = hospedagem;
            Pessoa = pessoa;            
        }

        public HospedagemRelatorio()
        {
        }

        public Pessoa Empresa { get; set; }
        public HospedagemDto Hospedagem { get; set; }
        public PessoaDto Pessoa { get; set; }

        /// <summary>
        /// Starts a chain with all three properties null; any that are never set stay null in the
        /// final object.
        /// </summary>
        public static HospedagemRelatorio Criar()
        {
            return new HospedagemRelatorio();
        }

        public HospedagemRelatorio ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public HospedagemRelatorio ComHospedagem(HospedagemDto hospedagem)
        {
            Hospedagem = hospedagem;
            return Build();
        }

        public HospedagemRelatorio ComPessoa(PessoaDto pessoa)
        {
            Pessoa = pessoa;
            return Build();
        }

        /// <summary>
        /// Passes the current three values to the constructor, so the calling instance keeps the
        /// value just set as well.
        /// </summary>
        protected HospedagemRelatorio Build()
        {
            return new HospedagemRelatorio(Empresa, Hospedagem, Pessoa);
        }
    }
}
