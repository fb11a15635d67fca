/*
 * Builds one combined list of people from the Firebird database, merging clients, suppliers and
 * employees through PessoaLista. Cities are read first and handed as lookups to every mapper, then
 * address complements and card administrators feed the client mapper, and roles feed the employee
 * mapper. The calls are awaited one after another, so each load finishes before the next begins.
 * The merged result is kept in a field and returned on later calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Mappers;
using TalriBex.ServiceNordetra.Objects.Pessoas;
using TalriBex.ServiceNordetra.Queries;
using TalriBex.ServiceNordetra.Services.Interfaces;

namespace TalriBex.ServiceNordetra.Services;

public class PessoaService : IPessoaService
{
    private readonly FirebirdContext _firebirdContext;

    /// <summary>
    /// Starts empty so the first call always queries; it holds the merged list after a load.
    /// </summary>
    private IEnumerable<Pessoa> _pessoas = Enumerable.Empty<Pessoa>();

    public PessoaService(FirebirdContext firebirdContext)
    {
        _firebirdContext = firebirdContext;
    }

    public async Task<IEnumerable<Pessoa>> ObterListaDePessoas()
    {
        // The cache counts only when it holds something, so a load that merged zero people runs
        // every query again on the next call.
        if (_pessoas.Any()) return _pessoas;

        // Cities are read once and reused below; each mapper receives its own lookup built from
        // this collection and keyed by Id_Cidade.
        IEnumerable<Tb_Cidade_Sis> cidades = await _firebirdContext.QueryManyAsync<Tb_Cidade_Sis>(new CidadeQuery().SqlQuery().CommandText);

        // Address complements must be loaded before clients, because the client mapper groups them
        // by Id_Cliente.
        var enderecosComplementares = await _firebirdContext.QueryAsync<Tb_Cli_End_Cmpl>(
            new ClienteEnderecoQuery().SqlQuery(),
            new MapperProjectionClienteEndereco(cidades.ToLookup(c => c.Id_Cidade)));

        IEnumerable<Tb_Cartao_Administradora> administradorasCartoes =
            await _firebirdContext.QueryManyAsync<Tb_Cartao_Administradora>(new AdministradoraCartaoQuery().
                SqlQuery().CommandText);

        // Only administrators with a positive Id_Cliente and a non-empty Descricao reach the
        // client mapper, so one with Id_Cliente 0 or no description is left out.
        var clientes = await _firebirdContext.QueryAsync<Tb_Cliente>(
            new ClienteQuery().SqlQuery(),
            new MapperProjectionCliente(
                cidades.ToLookup(c => c.Id_Cidade),
                enderecosComplementares.ToLookup(c => c.Id_Cliente),
                administradorasCartoes.Where(a => a.Id_Cliente > 0 && a.Descricao.IsNotNullOrEmpty()).ToLookup(a => a.Id_Cliente)),
            "Id_Cliente");

        var fornecedores = await _firebirdContext.QueryAsync<Tb_Fornecedor>(
            new FornecedorQuery().SqlQuery(),
            new MapperProjectionFornecedor(cidades.ToLookup(c => c.Id_Cidade)));

        // Roles are loaded before employees because the employee mapper looks them up by
        // Id_Funcionario.
        IEnumerable<Tb_Func_Papel> papeis = await _firebirdContext.QueryAsync<Tb_Func_Papel>(new PapelQuery().SqlQuery(), new MapperProjectionPapel(), "Id_Papel");

        var funcionarios = await _firebirdContext.QueryAsync<Tb_Funcionario>(
            new FuncionarioQuery().SqlQuery(),
            new MapperProjectionFuncionario(
                papeis.ToLookup(p => p.Id_Funcionario),
                cidades.ToLookup(c => c.Id_Cidade)),
            "Id_Funcionario");

        // Merges the three sources and caches the merged Pessoas, not the raw rows.
        var pessoaLista = new PessoaLista();
        pessoaLista.AdicionarPessoas(clientes, fornecedores, funcionarios);
        _pessoas = pessoaLista.Pessoas;

        return _pessoas;
    }
}
