/*
 * Builds the full people list by reading clients, suppliers and carriers from their own DBF
 * relations, tagging each record with its type and merging them through PessoaLista. Nothing is
 * cached, so each call reads all three sources again.
 */
using TalriBex.Dbf.Framework.Context;
using TalriBex.Dbf.Framework.Models;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDbf.Enums;
using TalriBex.ServiceDbf.Objects.Pessoas;
using TalriBex.ServiceDbf.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.ServiceDbf.Services
{
    public class PessoaService : IPessoaService
    {
        private readonly DbfContext _dbfContext;

        public PessoaService(DbfContext dbfContext) => _dbfContext = dbfContext;

        public async Task<IEnumerable<PessoaCompleta>> ObterListaDePessoas(IEnumerable<Relacao> relacoes)
        {
            // Each relation is matched by the enum name of its type, and ToList materializes the
            // tagged records before they are merged.
            var clientes = (await Task.FromResult(_dbfContext.ObterDados<Pessoa>(relacoes.FirstOrDefault(r => r.Destino == TipoCadastroPessoa.Cliente.GetNameEnum()))))
                            .Select(p => p.SetarTipoPessoa(TipoCadastroPessoa.Cliente)).ToList();

            var fornecedores = (await Task.FromResult(_dbfContext.ObterDados<Pessoa>(relacoes.FirstOrDefault(r => r.Destino == TipoCadastroPessoa.Fornecedor.GetNameEnum()))))
                            .Select(p => p.SetarTipoPessoa(TipoCadastroPessoa.Fornecedor)).ToList();

            var transportadoras = (await Task.FromResult(_dbfContext.ObterDados<Pessoa>(relacoes.FirstOrDefault(r => r.Destino == TipoCadastroPessoa.Transportadora.GetNameEnum()))))
                            .Select(p => p.SetarTipoPessoa(TipoCadastroPessoa.Transportadora)).ToList();

            // Merged order is clients, then suppliers, then carriers.
            var pessoas = new List<Pessoa>();
            pessoas.AddRange(clientes);
            pessoas.AddRange(fornecedores);
            pessoas.AddRange(transportadoras);

            var pessoaLista = new PessoaLista();

            // The context's PreencherEnderecoAtravesDaPesquisaDoCep value is handed to PessoaLista
            // together with the merged records.
            pessoaLista.AdicionarPessoas(pessoas, _dbfContext.PreencherEnderecoAtravesDaPesquisaDoCep);

            return pessoaLista.Pessoas;
        }
    }
}
