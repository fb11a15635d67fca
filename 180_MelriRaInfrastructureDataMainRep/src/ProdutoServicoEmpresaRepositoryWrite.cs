/*
 * Persists company-level product and service records, writing the shared ProdutoServico, stock,
 * physical stock quantity, price and the company record itself. Add splits by runtime type: the
 * entity is cast to both ServicoEmpresa and ProdutoEmpresa, and only the branch with a non-null
 * cast does any work. Each add runs inside ExecuteWithDeleteActions and collects, in listaAcoes,
 * the delete action returned by every write. It then repeats the company-level writes for each
 * copy produced by _produtoServicoEmpresaService.Replicar. Updates follow the same type split,
 * bump the version first, and then write the parts in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;


namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite : RepositoryPafBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryWrite
    {
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IPrecoRepositoryPafWrite _precoRepositoryWrite;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;
        private readonly IProdutoServicoEmpresaService _produtoServicoEmpresaService;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IEstoqueFisicoQuantidadeRepositoryWrite _estoqueFisicoQuantidadeRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryPafWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IRepositoryWrite<TributacaoFederal> _tributacaoFederalRepositoryWrite;
        private readonly IRepositoryWrite<TributacaoIPI> _tributacaoIpiRepositoryWrite;
        private readonly IRepositoryWrite<TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryWrite;
        private readonly IRepositoryWrite<AlteracaoPreco> _alteracaoPrecoRepositoryWrite;
        private readonly INCMNBSService _ncmnbsService;
        private readonly IRepositoryWrite<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryWrite;

        public ProdutoServicoEmpresaRepositoryWrite(IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite,
            IPrecoRepositoryPafWrite precoRepositoryWrite, IEstoqueRepositoryWrite estoqueRepositoryWrite, IProdutoServicoEmpresaService produtoServicoEmpresaService, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryPafWrite<TributacaoEstadual> tributacaoEstadualRepositoryWrite, IRepositoryWrite<TributacaoFederal> tributacaoFederalRepositoryWrite,
            IRepositoryWrite<TributacaoIPI> tributacaoIpiRepositoryWrite, IRepositoryWrite<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryWrite,
            IProdutoServicoRepositoryRead produtoServicoRepositoryRead, IDomainService<NCMNBSService> ncmNbsService, IRepositoryWrite<AlteracaoPreco> alteracaoPrecoRepositoryWrite, IRepositoryWrite<TributacaoIbsCbs> tributacaoIbsCbsRepositoryWrite)
        {
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            _precoRepositoryWrite = precoRepositoryWrite;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _produtoServicoEmpresaService = produtoServicoEmpresaService;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _estoqueFisicoQuantidadeRepositoryWrite = estoqueFisicoQuantidadeRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _tributacaoEstadualRepositoryWrite = tributacaoEstadualRepositoryWrite;
            _tributacaoFederalRepositoryWrite = tributacaoFederalRepositoryWrite;
            _tributacaoIpiRepositoryWrite = tributacaoIpiRepositoryWrite;
            _tributacaoPisCofinsRepositoryWrite = tributacaoPisCofinsRepositoryWrite;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _alteracaoPrecoRepositoryWrite = alteracaoPrecoRepositoryWrite;
            _tributacaoIbsCbsRepositoryWrite = tributacaoIbsCbsRepositoryWrite;
            // Keeps the Instancia exposed by the injected domain-service wrapper, not the wrapper
            // itself.
            _ncmnbsService = ncmNbsService.Instancia;
        }

        /// <summary>
        /// Both overloads are always called; the cast that does not match yields null, and that
        /// overload returns at once.
        /// </summary>
        public override void Add(ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            Add(produtoServicoEmpresa as ServicoEmpresa);
            Add(produtoServicoEmpresa as ProdutoEmpresa);
        }
        private void Add(ProdutoEmpresa produtoEmpresa)
        {
            if (HelperObject.IsNull(produtoEmpresa))
            {
                return;
            }

            // Every write registered inside this callback adds its matching delete action to
            // listaAcoes, which is owned by ExecuteWithDeleteActions for the Produto type.
            this.ExecuteWithDeleteActions<Produto>(listaAcoes =>
            {
                AddProdutoEmpresaLogada(produtoEmpresa, listaAcoes);

                // ToList runs Replicar once, before any replica is added. Replicas are written
                // after the original, so their delete actions come later in the list.
                foreach (var produtoAdicionarFilial in _produtoServicoEmpresaService.Replicar(produtoEmpresa).ToList())
                {
                    AddProdutoEmpresaReplica(produtoAdicionarFilial as ProdutoEmpresa, listaAcoes);
                }
            });
        }
        /// <summary>
        /// Creates the internal code before the ProdutoServico write, so the record is stored with
        /// the code already set. The company-level parts are registered only after that.
        /// </summary>
        private void AddProdutoEmpresaLogada(ProdutoEmpresa produtoEmpresa, ICollection<Action> listaAcoes)
        {
            if (HelperObject.IsNull(produtoEmpresa))
            {
                return;
            }

            ///Cria o código Interno
            CriarCodigoInternoValido(produtoEmpresa.ProdutoServico);

            listaAcoes.Add(_produtoServicoRepositoryWrite.AddWithDeleteAction(produtoEmpresa.ProdutoServico));
            AddProdutoEmpresa(produtoEmpresa, listaAcoes);
        }
        /// <summary>
        /// Makes up to 10 attempts. On attempt 1, a non-blank existing code is kept and returned
        /// without validation. Otherwise each attempt generates a code, sets it and validates
        /// identifiers. Any exception, from generation or from validation, counts as a failed
        /// attempt. On attempts 2 to 10 the code is regenerated even if one is already set.
        /// Example: there is no code, and validation throws on every attempt; at i = 10 the loop
        /// breaks, the last generated code stays set, and the barcode is cleared. Any successful
        /// return skips the barcode clearing.
        /// </summary>
        private void CriarCodigoInternoValido(ProdutoServico produtoServico)
        {
            const int tentativas = 10;
            for (var i = 1; i <= tentativas; i++)
            {
                try
                {
                    if (!String.IsNullOrWhiteSpace(produtoServico.CodigoInterno) && i == 1)
                    {
                        return;
                    }
                    var codigoInterno = _produtoServicoRepositoryWrite.CriarCodigoInterno(produtoServico);
                    produtoServico.SetarCodigoInterno(codigoInterno.ToString());

                    _produtoServicoEmpresaRepositoryRead.ValidarIdentificadores(produtoServico);
                    return;
                }
                catch (Exception)
                {
                    if (i == tentativas) break;
                }
            }

            // The null-conditional call means a null conversion result skips LimparCodigoBarras.
            var produto = HelperObject.To<Produto>(produtoServico);
            produto?.LimparCodigoBarras();
        }
        /// <summary>
        /// Unlike the logged-company path, this generates no code and writes no ProdutoServico;
        /// only the company-level parts of the replica are added.
        /// </summary>
        private void AddProdutoEmpresaReplica(ProdutoEmpresa produtoEmpresaFilial, ICollection<Action> listaAcoes)
        {
            if (HelperObject.IsNull(produtoEmpresaFilial))
            {
                return;
            }
            AddProdutoEmpresa(produtoEmpresaFilial, listaAcoes);
        }
        /// <summary>
        /// The order is stock, physical stock quantity, price, then the company record itself. Each
        /// call returns the delete action for its write.
        /// </summary>
        private void AddProdutoEmpresa(ProdutoEmpresa produtoEmpresa, ICollection<Action> listaAcoes)
        {
            listaAcoes.Add(_estoqueRepositoryWrite.AddWithDeleteAction(produtoEmpresa.Estoque));
            listaAcoes.Add(_estoqueFisicoQuantidadeRepositoryWrite.AdicionarEstoqueFisicoQuantidade(produtoEmpresa));
            listaAcoes.Add(_precoRepositoryWrite.AddWithDeleteAction(produtoEmpresa.Preco));
            listaAcoes.Add(AddWithDeleteAction(produtoEmpresa));
        }
        /// <summary>
        /// Same shape as the product path, with Servico as the type argument. Services carry no
        /// stock, so only the price and the record are written.
        /// </summary>
        private void Add(ServicoEmpresa servicoEmpresa)
        {
            if (HelperObject.IsNull(servicoEmpresa))
            {
                return;
            }

            this.ExecuteWithDeleteActions<Servico>(listaAcoes =>
            {
                AddServicoEmpresaMatriz(servicoEmpresa, listaAcoes);
                foreach (var servicoEmpresaFilial in _produtoServicoEmpresaService.Replicar(servicoEmpresa).ToList())
                {
                    AddServicoEmpresaFilial(servicoEmpresaFilial as ServicoEmpresa, listaAcoes);
                }
            });
        }
        /// <summary>
        /// Unlike the product path, no internal code is created before the ProdutoServico write.
        /// </summary>
        private void AddServicoEmpresaMatriz(ServicoEmpresa servicoEmpresa, ICollection<Action> listaAcoes)
        {
            if (HelperObject.IsNull(servicoEmpresa))
            {
                return;
            }

            listaAcoes.Add(_produtoServicoRepositoryWrite.AddWithDeleteAction(servicoEmpresa.ProdutoServico));
            AddServicoEmpresa(servicoEmpresa, listaAcoes);
        }
        private void AddServicoEmpresaFilial(ServicoEmpresa servicoEmpresaFilial, ICollection<Action> listaAcoes)
        {
            if (HelperObject.IsNull(servicoEmpresaFilial))
            {
                return;
            }
            AddServicoEmpresa(servicoEmpresaFilial, listaAcoes);
        }
        /// <summary>
        /// Shared by the matriz and filial paths: the price is written first, then the company
        /// record.
        /// </summary>
        private void AddServicoEmpresa(ServicoEmpresa servicoEmpresa, ICollection<Action> listaAcoes)
        {
            listaAcoes.Add(_precoRepositoryWrite.AddWithDeleteAction(servicoEmpresa.Preco));
            listaAcoes.Add(AddWithDeleteAction(servicoEmpresa));
        }
        /// <summary>
        /// Each entity goes through the single-entity Add, so each gets its own
        /// ExecuteWithDeleteActions scope and its own replication.
        /// </summary>
        public override void Add(IEnumerable<ProdutoServicoEmpresa> entities)
        {
            foreach (var produtoServicoEmpresa in entities)
                Add(produtoServicoEmpresa);
        }
        /// <summary>
        /// Entities are processed one at a time, in enumeration order.
        /// </summary>
        public override void Update(IEnumerable<ProdutoServicoEmpresa> entities)
        {
            foreach (var produtoServicoEmpresa in entities)
                UpdateProdutoServicoEmpresa(produtoServicoEmpresa);
        }
        /// <summary>
        /// The version is updated before any write, so every part persisted below sees the new
        /// version.
        /// </summary>
        private void UpdateProdutoServicoEmpresa(ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            produtoServicoEmpresa.AtualizarVersao();
            UpdateServicoEmpresa(produtoServicoEmpresa as ServicoEmpresa);
            UpdateProdutoEmpresa(produtoServicoEmpresa as ProdutoEmpresa);
        }
        /// <summary>
        /// Calls base.Add and base.Delete, not this.Add. The overridden Add would dispatch by type
        /// again and replicate the entity, and the product/service helpers call this method for the
        /// record itself.
        /// </summary>
        public override Action AddWithDeleteAction(ProdutoServicoEmpresa entity)
        {
            base.Add(entity);
            return () => { base.Delete(entity); };
        }
        /// <summary>
        /// Runs the same version-bump-and-update path as the batch Update, for a single entity.
        /// </summary>
        public void Update(ProdutoServicoEmpresa produtoServicoEmpresa, IUsuarioIdentity usuarioIdentity)
        {
            UpdateProdutoServicoEmpresa(produtoServicoEmpresa);
        }
        /// <summary>
        /// The order is ProdutoServico, physical stock quantity, stock, stock structure, price,
        /// then the company record.
        /// </summary>
        private void UpdateProdutoEmpresa(ProdutoEmpresa produtoEmpresa)
        {
            if (HelperObject.IsNull(produtoEmpresa))
            {
                return;
            }
            _produtoServicoRepositoryWrite.Update(produtoEmpresa.ProdutoServico);
            _estoqueFisicoQuantidadeRepositoryWrite.AtualizarEstoqueFisicoQuantidade(produtoEmpresa, true);
            _estoqueRepositoryWrite.Update(produtoEmpresa.Estoque);
            HelperObject.ToDo<IEstoqueBase>(produtoEmpresa.Estoque, estoque => _estoqueRepositoryWrite.UpdateEstrutura(estoque));
            _precoRepositoryWrite.Update(produtoEmpresa.Preco);
            base.Update(produtoEmpresa);
        }
        /// <summary>
        /// Grade variant. It uses UpdateEstoqueGrade instead of Update, writes no price, and does
        /// not call AtualizarVersao, unlike UpdateProdutoServicoEmpresa.
        /// </summary>
        public void UpdateProdutoEmpresaGrade(ProdutoEmpresa produtoEmpresa)
        {
            if (HelperObject.IsNull(produtoEmpresa))
            {
                return;
            }
            _produtoServicoRepositoryWrite.Update(produtoEmpresa.ProdutoServico);
            _estoqueFisicoQuantidadeRepositoryWrite.AtualizarEstoqueFisicoQuantidade(produtoEmpresa, true);
            _estoqueRepositoryWrite.UpdateEstoqueGrade(produtoEmpresa.Estoque);
            HelperObject.ToDo<IEstoqueBase>(produtoEmpresa.Estoque, estoque =>  _estoqueRepositoryWrite.UpdateEstrutura(estoque));

            base.Update(produtoEmpresa);
        }
        /// <summary>
        /// Stock adjustment for a grade. The supplied estoqueBase is written instead of
        /// produtoEmpresa.Estoque. Here the physical quantity is updated after the stock, and
        /// ProdutoServico comes later than in the other update paths. No price write and no version
        /// bump are made.
        /// </summary>
        public void UpdateProdutoEmpresaGradeAjusteEstoque(ProdutoEmpresa produtoEmpresa, EstoqueBase estoqueBase)
        {
            if (HelperObject.IsNull(produtoEmpresa))
            {
                return;
            }

            // The explicit cast throws InvalidCastException if estoqueBase is not an Estoque.
            _estoqueRepositoryWrite.UpdateEstoqueGrade((Estoque)estoqueBase);
            HelperObject.ToDo<IEstoqueBase>(produtoEmpresa.Estoque, estoque =>  _estoqueRepositoryWrite.AtualizarLinhasColunas(estoqueBase));
            HelperObject.ToDo<IEstoqueBase>(produtoEmpresa.Estoque, estoque => _estoqueRepositoryWrite.UpdateEstrutura(estoque));
            _estoqueFisicoQuantidadeRepositoryWrite.AtualizarEstoqueFisicoQuantidade(produtoEmpresa, true);
            _produtoServicoRepositoryWrite.Update(produtoEmpresa.ProdutoServico);
            base.Update(produtoEmpresa);
        }
        /// <summary>
        /// Services have no stock, so only ProdutoServico, the price and the company record are
        /// updated, in that order.
        /// </summary>
        private void UpdateServicoEmpresa(ServicoEmpresa servicoEmpresa)
        {
            if (HelperObject.IsNull(servicoEmpresa))
            {
                return;
            }
            _produtoServicoRepositoryWrite.Update(servicoEmpresa.ProdutoServico);
            _precoRepositoryWrite.Update(servicoEmpresa.Preco);
            base.Update(servicoEmpresa);
        }

    }
}
