/*
 * Turns incoming person and company product/service DTOs into domain entities through their
 * projection classes, hands each one to its write repository with Add, and returns the entity's Id
 * as a string. Both methods follow the same order: Morfar builds the entity, the repository
 * receives it, and only then is the Id read.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.ConversoresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.ConversoresModulo
{
    public class ConversorAppService : IConversorAppService
    {
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public ConversorAppService(IPessoaRepositoryWrite pessoaRepositoryWrite, IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite, IUsuarioIdentity usuarioIdentity)
        {
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
            _usuarioIdentity = usuarioIdentity;
        }
        
        public async Task<string> AdicionarPessoa(PessoaDto pessoaDto)
        {
            // The false argument is passed straight to PessoaProjection.Morfar as its second
            // parameter; the resulting entity is what gets added and whose Id is returned.
            var pessoa = PessoaProjection.Morfar(pessoaDto, false);
            _pessoaRepositoryWrite.Add(pessoa);

            // The Id is read inside a task started with Task.Factory.StartNew and awaited, so the
            // string reflects the entity's Id after Add has returned.
            return await Task.Factory.StartNew(() => pessoa.Id.ToString());
        }

        public async Task<string> AdicionarProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, IUsuarioIdentity usuarioIdentity)
        {
            // Company id and user name come from the identity injected in the constructor, not
            // from the usuarioIdentity argument of this method.
            var produtoServicoEmpresa = ProdutoServicoEmpresaProjection.Morfar(produtoServicoEmpresaDto, _usuarioIdentity.IdEmpresa, _usuarioIdentity.NomeUsuario);
            _produtoServicoEmpresaRepositoryWrite.Add(produtoServicoEmpresa);

            return await Task.Factory.StartNew(() => produtoServicoEmpresa.Id.ToString());
        }
    }
}
