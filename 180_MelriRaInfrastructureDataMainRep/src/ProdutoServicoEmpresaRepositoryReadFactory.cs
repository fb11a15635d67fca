/*
 * Assembles the company product/service read repository. Dependencies are stored at construction,
 * and Criar returns ProdutoServicoEmpresaRepositoryRead32 when VersaoSistemaOperacional.Is64Bit is
 * false, or the base ProdutoServicoEmpresaRepositoryRead otherwise.
 * TributacaoFederalRepositoryRead is not a constructor argument and is supplied through
 * SetarTributacaoFederalRepositoryRead. That setter must be called before Criar; otherwise null is
 * passed to the repository.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MongoDB.Bson;
using MongoDB.Driver;
using MelriRa.Domain.Core;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ProdutoServicoEmpresaRepositoryReadFactory
    {
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;
        /// <summary>
        /// Not readonly because it is assigned after construction by
        /// SetarTributacaoFederalRepositoryRead.
        /// </summary>
        private TributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IEstoqueFisicoQuantidadeRepositoryWrite _estoqueFisicoQuantidadeRepositoryWrite;
        public ProdutoServicoEmpresaRepositoryReadFactory(IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead, IPrecoRepositoryRead precoRepositoryRead, IRepositoryRead<Estoque> estoqueRepositoryRead, IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead, IEstoqueRepositoryWrite estoqueRepositoryWrite, IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite)
        {
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _precoRepositoryRead = precoRepositoryRead;
            _estoqueRepositoryRead = estoqueRepositoryRead;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _estoqueFisicoQuantidadeRepositoryWrite = estoqueFisicoQuantidadeRepositoryWrite;


        }

        /// <summary>
        /// Fluent setter that returns this, so it can be chained straight into Criar. If it is
        /// called more than once, the last value is the one kept.
        /// </summary>
        public ProdutoServicoEmpresaRepositoryReadFactory SetarTributacaoFederalRepositoryRead(TributacaoFederalRepositoryRead tributacaoFederalRepositoryRead)
        {
            _tributacaoFederalRepositoryRead = tributacaoFederalRepositoryRead;

            return this;
        }

        /// <summary>
        /// Each call builds a new repository instance, but every instance built by this factory
        /// shares the same dependency objects.
        /// </summary>
        public IProdutoServicoEmpresaRepositoryRead Criar()
        {

            // The platform check decides which implementation is built. Both receive identical
            // constructor arguments, so callers only ever see
            // IProdutoServicoEmpresaRepositoryRead.
            if (!VersaoSistemaOperacional.Is64Bit)
            {
                return new ProdutoServicoEmpresaRepositoryRead32(_produtoServicoRepositoryRead, _precoRepositoryRead,
                    _estoqueRepositoryRead, _estoqueQuantidadeRepositoryRead, _estoqueRepositoryWrite, _tributacaoFederalRepositoryRead, _estoqueFisicoQuantidadeRepositoryWrite);
            }

            return new ProdutoServicoEmpresaRepositoryRead(_produtoServicoRepositoryRead, _precoRepositoryRead,
                _estoqueRepositoryRead, _estoqueQuantidadeRepositoryRead, _estoqueRepositoryWrite, _tributacaoFederalRepositoryRead, _estoqueFisicoQuantidadeRepositoryWrite);
        }
    }
}
