/*
 * Builds a commission view from raw ids. SetarComissao copies the numeric fields and resolves the
 * movement and the collaborator through InformacaoPropriedade. The movement supplies both the
 * invoice number and the Pessoa, while the collaborator record supplies TipoComissao. None of the
 * helpers reads a property written by another.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Cadastros.Pessoas.Objects;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos.Objects;
using TalriBex.Framework.Services.Dados;
using System;
using System.Linq;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    public class ComissaoConversao
    {
        public void SetarComissao(int id, bool ativo, DateTime dataInclusao, int idMovimentacao, decimal baseDeCalculo, decimal percentual, int idColaborador, int situacaoComissao)
        {
            Id = id;
            Ativo = ativo;
            DataInclusao = dataInclusao;
            SetarMovimentacao(idMovimentacao);
            BaseDeCalculo = baseDeCalculo;
            Percentual = percentual;
            SetarColoborador(idColaborador);
            SetarSituacaoComissao(situacaoComissao);
        }

        private void SetarMovimentacao(int idMovimentacao)
        {
            // This indexer result is used directly, without SingleOrDefault, and its Numero and
            // IdPessoa are read straight from it.
            var movimentacao = InformacaoPropriedade.Movimentacoes[idMovimentacao];
            Movimentacao = new Movimentacao(movimentacao);
            NumeroNotaFiscal = movimentacao.Numero;
            SetarPessoa(movimentacao.IdPessoa);
        }

        private void SetarPessoa(string id)
        {
            Pessoa = new Pessoa(id);
        }

        private void SetarColoborador(int idColaborador)
        {
            // An id of 0 means no collaborator. Colaborador then stays a PessoaNull and
            // TipoComissao keeps its default enum value.
            if (idColaborador == 0)
                return;

            var pessoa = InformacaoPropriedade.Pessoas[idColaborador].SingleOrDefault();
            Colaborador = new Pessoa(pessoa);
            // The cast copies the stored number unchanged; a number with no matching enum member
            // still becomes that raw value.
            TipoComissao = (Enums.Pessoa.TipoComissao)pessoa.TipoComissao;
        }

        private void SetarSituacaoComissao(int situacaoComissao)
        {
            // Same direct cast. For example, 2 becomes whichever TipoSituacaoComissao member has
            // value 2, or a bare 2 if none does.
            TipoSituacaoComissao = (TipoSituacaoComissao)situacaoComissao;
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public DateTime DataInclusao { get; private set; }
        public long NumeroNotaFiscal { get; private set; }
        public decimal BaseDeCalculo { get; private set; }
        public decimal Percentual { get; private set; }
        public Enums.Pessoa.TipoComissao TipoComissao { get; private set; }
        public TipoSituacaoComissao TipoSituacaoComissao { get; private set; }
        public Movimentacao Movimentacao { get; private set; } = new MovimentacaoNull();
        public Pessoa Colaborador { get; private set; } = new PessoaNull();
        public Pessoa Pessoa { get; private set; } = new PessoaNull();
    }
}
