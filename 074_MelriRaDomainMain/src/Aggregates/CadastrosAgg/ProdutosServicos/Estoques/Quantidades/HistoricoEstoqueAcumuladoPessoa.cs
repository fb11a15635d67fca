/*
 * Builds one accumulated stock-movement row per person. The constructor records the movement
 * figures and a person id, and ComPessoa then attaches that person's name, document, phone and
 * location. The constructor splits a signed quantity into a positive amount plus an
 * "Entrada"/"Saída" label. ComPessoa changes the instance in place and returns it, so a caller can
 * build the row and enrich it in one chain. Until ComPessoa runs with a list that contains the
 * referenced person, the contact properties keep their default values.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    public class HistoricoEstoqueAcumuladoPessoa
    {
        public virtual string TipoMovimentacao { get; }
        public virtual ObjectId PessoaReferencia { get; }
        public virtual decimal Quantidade { get; }
        public virtual decimal Total { get; }
        public virtual DateTime DataUltimaMovimentacao { get; }
        public virtual string TipoMovimentoEstoque { get; }
        public virtual string NomePessoa { get; private set; }
        public virtual string CpfCnpj { get; private set; }
        public virtual string Telefone { get; private set; }
        public virtual string Municipio { get; private set; }
        public virtual string Uf { get; private set; }

        public HistoricoEstoqueAcumuladoPessoa()
        {
        }

        public HistoricoEstoqueAcumuladoPessoa(
            int tipoMovimentacao,
            ObjectId pessoaReferencia,
            decimal quantidade,
            decimal total,
            DateTime dataEmissao)
        {
            this.TipoMovimentacao = TiposMovimentacaoEstoqueQuantidade.ObterDescricaoTipoMovimentacao(tipoMovimentacao);
            this.PessoaReferencia = pessoaReferencia;
            // Quantidade always holds the magnitude, and the sign is moved to
            // TipoMovimentoEstoque. For example, -5 gives 5 and "Saída", while 3 or 0 gives
            // "Entrada". Total is stored with its sign unchanged.
            this.Quantidade = quantidade < 0 ? quantidade * -1 : quantidade;
            this.Total = total;
            this.DataUltimaMovimentacao = dataEmissao;

            this.TipoMovimentoEstoque = quantidade < 0 ? "Saída" : "Entrada";
        }

        public virtual HistoricoEstoqueAcumuladoPessoa ComPessoa(IEnumerable<Pessoa> pessoas)
        {
            // Takes the first person whose Id equals PessoaReferencia, so a duplicate id later in
            // the list is ignored.
            var pessoa = pessoas.FirstOrDefault(a => a.Id.Equals(this.PessoaReferencia));

            // If no person matches, the contact fields stay as they were.
            if (HelperObject.IsNull(pessoa))
                return this;

            this.NomePessoa = pessoa.Nome;
            this.CpfCnpj = pessoa.CpfCnpjFormatado;
            // Any missing link in the Carteira chain yields an empty string rather than null for
            // this and the next two fields.
            this.Telefone = pessoa.Carteira?.TelefonePrincipal?.Numero ?? string.Empty;
            this.Municipio = pessoa.Carteira?.EnderecoPrincipalNacional?.Municipio?.Nome ?? string.Empty;
            this.Uf = pessoa.Carteira?.EnderecoPrincipalNacional?.Municipio?.Uf?.Sigla ?? string.Empty;

            return this;
        }
    }
}
