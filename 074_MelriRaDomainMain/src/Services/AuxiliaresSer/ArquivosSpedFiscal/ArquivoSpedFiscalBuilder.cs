/*
 * Builds a SPED Fiscal file by collecting source data through fluent setters and then having the
 * static block classes write blocks 0, B, C, D, E, G, H, K and 1 into one version-specific file
 * factory. Init creates the builder and picks that factory from the requested layout version. The
 * Com methods only store references and must all be called before GerarArquivo, which then writes
 * the blocks in a fixed order. SalvarAquivo saves and returns the content. The static Dispose of
 * several block classes runs before generation, on failure and after saving, and the inventory
 * used by blocks H and K is generated on demand and cached.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Fluent builder whose fields stay null until the matching Com method is called; GerarArquivo
    /// filters _inutilizacao with Where, so ComInutilizacoes must receive a list before generation.
    /// </summary>
    public class ArquivoSpedFiscalBuilder
    {
        #region Private Fields

        /// <summary>
        /// Factory that every block writes its records into; its concrete type is fixed by the
        /// layout version when the builder is created through Init.
        /// </summary>
        private IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> _arquivoFactory;

        /// <summary>
        /// Holds inutilizacoes of every model; GerarArquivo splits them between block C and block D
        /// by Modelo.
        /// </summary>
        private List<Inutilizacao> _inutilizacao;

        private List<TributacaoEstadual> _tributacoesEstaduais;

        private IEnumerable<Movimentacao> _movimentacoes;

        private List<ProdutoServicoEmpresa> _produtoServicosEmpresa;

        /// <summary>
        /// Supplies the layout version, the inventory date, the final date and the value to record,
        /// which drive the factory choice and both inventory requests.
        /// </summary>
        private readonly ParametrosArquivoSpedFiscal _parametros;

        private IEnumerable<MovimentacaoCtrc> _movimentacoesCtrc;

        /// <summary>
        /// Used only by GerarArquivoInventario to produce the inventory for blocks H and K.
        /// </summary>
        private readonly IInventarioService _inventarioService;

        /// <summary>
        /// Its IdEmpresa is parsed with HelperObjectId.TryParseReferencia and sent with each
        /// inventory request.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        private List<DeclaracaoExportacao> _declaracoesExportacao;

        private IEnumerable<RegistroPafEcf> _registrosR;

        private IEnumerable<Folha> _folhasLmc;

        private IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> _descontinuidadesEncerrante;

        private IEnumerable<Tanque> _tanques;

        private IEnumerable<ConhecimentoTransporteEletronico> _ctes;

        private IPessoaRepositoryRead _pessoaRepositoryRead;

        private IRepositoryRead<Conta> _contaRepositoryRead;

        private IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;

        private IRepositoryRead<AgenciaBoleto> _agenciaRepositoryRead;

        /// <summary>
        /// Last inventory produced; it is reused while the requested date matches its Data, so
        /// blocks H and K can share one generation.
        /// </summary>
        private Inventario _inventario;

        /// <summary>
        /// Passed only to block K, together with _ordensProducao and the final-date inventory.
        /// </summary>
        private IEnumerable<OrdemProducao> _desmontagens;

        private IEnumerable<OrdemProducao> _ordensProducao;

        private IEnumerable<ProdutoProduzidoEmpresa> _produtosProduzidos;

        private IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;

        private IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> _ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead;

        /// <summary>
        /// Handed to block 0; it is set through ComProdutoServicoRepositorioRead.
        /// </summary>
        private IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;

        private IEnumerable<PlanoContaContabil> _planosContaContabeis;

        /// <summary>
        /// Entries of fixed assets, passed only to block G together with _bensImobilizados.
        /// </summary>
        private IEnumerable<Movimentacao> _entradasDeBensImobilizados;

        private List<ProdutoServicoEmpresa> _bensImobilizados;
        #endregion

        #region Private Constructor

        /// <summary>
        /// Reachable only through Init; resolving the factory here makes an unsupported version
        /// throw before any data is supplied.
        /// </summary>
        private ArquivoSpedFiscalBuilder(ParametrosArquivoSpedFiscal parametros, IInventarioService inventarioService, IUsuarioIdentity usuarioIdentity)
        {
            _parametros = parametros;
            _inventarioService = inventarioService;
            _usuarioIdentity = usuarioIdentity;
            _arquivoFactory = VersaoSpedFiscalFactoryMapper(parametros.VersaoSpedFiscal);
        }
        #endregion

        /// <summary>
        /// Leaves every field null, including _parametros and _arquivoFactory, so GerarArquivo and
        /// SalvarAquivo need an instance obtained from Init.
        /// </summary>
        public ArquivoSpedFiscalBuilder()
        {
        }

        #region builders 

        /// <summary>
        /// Entry point of the fluent chain; parametros must be non-null because the constructor
        /// reads its VersaoSpedFiscal.
        /// </summary>
        public static ArquivoSpedFiscalBuilder Init(ParametrosArquivoSpedFiscal parametros, IInventarioService inventarioService, IUsuarioIdentity usuarioIdentity)
        {
            return new ArquivoSpedFiscalBuilder(parametros, inventarioService, usuarioIdentity);
        }

        /// <summary>
        /// Stores the reference as given without materializing it; this sequence is handed to
        /// blocks 0, B, C, D, E, G, H and 1, so a deferred query may be evaluated by each of them.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            _movimentacoes = movimentacoes;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComProdutosServicosEmpresa(List<ProdutoServicoEmpresa> produtoServicosEmpresa)
        {
            _produtoServicosEmpresa = produtoServicosEmpresa;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComTributacoesEstaduais(List<TributacaoEstadual> tributacoesEstaduais)
        {
            _tributacoesEstaduais = tributacoesEstaduais;
            return this;
        }

        /// <summary>
        /// Receives inutilizacoes of all models; the split between blocks C and D happens in
        /// GerarArquivo.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComInutilizacoes(List<Inutilizacao> inutilizacaos)
        {
            _inutilizacao = inutilizacaos;
            return this;
        }

        /// <summary>
        /// Used only by block D, together with the CT-e list.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComMovimentacoesCtrc(IEnumerable<MovimentacaoCtrc> movimentacoesCtrc)
        {
            _movimentacoesCtrc = movimentacoesCtrc;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComDeclaracoesExportacao(List<DeclaracaoExportacao> declaracoesExportacao)
        {
            _declaracoesExportacao = declaracoesExportacao;
            return this;
        }

        /// <summary>
        /// Passed only to block C.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComRegistrosR(IEnumerable<RegistroPafEcf> registrosR)
        {
            _registrosR = registrosR;
            return this;
        }

        /// <summary>
        /// The folhas, descontinuidades and tanques set here and in the next two methods go only to
        /// block 1.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComFolhasLmc(IEnumerable<Folha> folhasLmc)
        {
            _folhasLmc = folhasLmc;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComDescontinuidadesEncerrante(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesEncerrante)
        {
            _descontinuidadesEncerrante = descontinuidadesEncerrante;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComTanques(IEnumerable<Tanque> tanques)
        {
            _tanques = tanques;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComCtes(IEnumerable<ConhecimentoTransporteEletronico> ctes)
        {
            _ctes= ctes;
            return this;
        }

        /// <summary>
        /// Repository read by block 0 during generation, so it must stay usable until GerarArquivo
        /// finishes.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComPessoaRepositorioRead(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComDesmontagens(IEnumerable<OrdemProducao> desmontagens)
        {
            _desmontagens = desmontagens;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComOrdensProducao(IEnumerable<OrdemProducao> ordensProducao)
        {
            _ordensProducao = ordensProducao;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComProdutosProduzidos(IEnumerable<ProdutoProduzidoEmpresa> produtosProduzidos)
        {
            _produtosProduzidos = produtosProduzidos;
            return this;
        }

        /// <summary>
        /// Both the conta repository and the recebimento repository set next are read only by block
        /// 1.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComContaRepositorioRead(IRepositoryRead<Conta> contaRepositoryRead)
        {
            _contaRepositoryRead = contaRepositoryRead;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComRecebimentoRepositorioRead(IParcelaRepositoryRead<ParcelaRecebimento> recebimentoRepositoryRead)
        {
            _recebimentoRepositoryRead = recebimentoRepositoryRead;
            return this;
        }

        /// <summary>
        /// Read only by block 0.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComAgenciaRepositorioRead(IRepositoryRead<AgenciaBoleto> agenciaRepositoryRead)
        {
            _agenciaRepositoryRead = agenciaRepositoryRead;
            return this;
        }

        /// <summary>
        /// This repository and the ajuste repository set next are read only by block C.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComMovimentacaoRepositorioRead(IRepositoryRead<Movimentacao> movimentacaoRepositoryRead)
        {
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComAjusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead(IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead)
        {
            _ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead = ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead;
            return this;
        }

        /// <summary>
        /// Stores a write repository despite the method name; it is handed to block 0.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComProdutoServicoRepositorioRead(IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite)
        {
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            return this;
        }

        /// <summary>
        /// Passed only to block 0.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComPlanosContaContabeis(IEnumerable<PlanoContaContabil> planosContaContabeis)
        {
            _planosContaContabeis = planosContaContabeis;
            return this;
        }

        /// <summary>
        /// Both this and ComBensImobilizados feed only block G.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder ComEntradasDeBensImobilizados(IEnumerable<Movimentacao> entradasDeBensImobilizados)
        {
            _entradasDeBensImobilizados = entradasDeBensImobilizados;
            return this;
        }

        public virtual ArquivoSpedFiscalBuilder ComBensImobilizados(List<ProdutoServicoEmpresa> bensImobilizados)
        {
            _bensImobilizados = bensImobilizados;
            return this;
        }

        /// <summary>
        /// Writes every block in a fixed order into the shared factory and returns the builder so
        /// SalvarAquivo can follow in the same chain.
        /// </summary>
        public virtual ArquivoSpedFiscalBuilder GerarArquivo()
        {
            // Resets block state left by any earlier run before the new blocks are created.
            Dispose();
            try
            {
                // Block 0 goes first and receives most of the reference data: products, state
                // taxation, people, produced items, agencies and the chart of accounts.
                ArquivoSpedFiscalBloco0.Init(_produtoServicosEmpresa, _tributacoesEstaduais, _movimentacoes, _pessoaRepositoryRead, _produtosProduzidos, _agenciaRepositoryRead, _produtoServicoRepositoryWrite, _planosContaContabeis).CriarBloco0(this._parametros, _arquivoFactory);
                // Blocks B and K take the factory before the parameters; the other blocks take
                // them in the opposite order.
                ArquivoSpedFiscalBlocoB.Init(_movimentacoes).CriarBlocoB(_arquivoFactory, this._parametros);
                // Block C gets every inutilizacao whose Modelo is not 57; for entries with models
                // 55, 65 and 57, C receives 55 and 65 while block D receives 57.
                ArquivoSpedFiscalBlocoC.Init(_movimentacoes, _inutilizacao.Where(x => !x.Modelo.Equals(57)).ToList(), _registrosR, _movimentacaoRepositoryRead, _ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead, _produtoServicosEmpresa).CriarBlocoC(this._parametros, _arquivoFactory);
                // Block D receives the complementary set, model 57 only, along with CTRC movements
                // and CT-es.
                ArquivoSpedFiscalBlocoD.Init(_movimentacoes, _movimentacoesCtrc, _ctes, _inutilizacao.Where(x => x.Modelo.Equals(57)).ToList(), _produtoServicosEmpresa).CriarBlocoD(this._parametros, _arquivoFactory);
                ArquivoSpedFiscalBlocoE.Init(_movimentacoes).CriarBlocoE(this._parametros, _arquivoFactory);
                ArquivoSpedFiscalBlocoG.Init(_movimentacoes, _entradasDeBensImobilizados, _bensImobilizados).CriarBlocoG(this._parametros, _arquivoFactory);
                // Passes the method group rather than an inventory, so the inventory for
                // DataInventario is produced only if block H invokes it.
                ArquivoSpedFiscalBlocoH.Init(_movimentacoes, DisponibilizarBlocoHInicial).CriarBlocoH(this._parametros, _arquivoFactory);
                // Block K gets the final-date delegate; when DataFinal equals DataInventario the
                // cached inventory from block H is returned instead of a new one.
                ArquivoSpedFiscalBlocoK.Init(DisponibilizarBlocoHFinal, _desmontagens, _ordensProducao).CriarBlocoK(_arquivoFactory, this._parametros);
                ArquivoSpedFiscalBloco1.Init(_declaracoesExportacao, _movimentacoes, _folhasLmc, _descontinuidadesEncerrante, _tanques, _recebimentoRepositoryRead, _contaRepositoryRead, _produtoServicosEmpresa).CriarBloco1(this._parametros, _arquivoFactory);
                // Writes the closing record of block 0 only after all blocks, including block 1,
                // have been created.
                _arquivoFactory.Arquivo.Versao.Bloco0.CriarRegistro0990();

                return this;
            }
            catch
            {
                // Clears partial block state and rethrows the original exception with its stack
                // trace intact.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Must follow GerarArquivo on the same builder; it saves through the version object's
        /// IArquivoDefault interface and returns its ConteudoDoArquivo.
        /// </summary>
        public virtual IEnumerable<string> SalvarAquivo()
        {
            try
            {
                ((IArquivoDefault)_arquivoFactory.Arquivo.Versao).Salvar();
                return ((IArquivoDefault)_arquivoFactory.Arquivo.Versao).ConteudoDoArquivo;
            }
            finally
            {
                // Runs whether or not Salvar succeeds, so block state is reset after every save
                // attempt.
                Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Static reset that calls Dispose on blocks 0, 1, B, C and D; blocks E, G, H and K get no
        /// call here, and the builder's own fields are left as they are.
        /// </summary>
        private static void Dispose()
        {
            ArquivoSpedFiscalBloco0.Dispose();
            ArquivoSpedFiscalBloco1.Dispose();
            ArquivoSpedFiscalBlocoB.Dispose();
            ArquivoSpedFiscalBlocoC.Dispose();
            ArquivoSpedFiscalBlocoD.Dispose();
        }

        /// <summary>
        /// Maps the enum to a file class whose suffix is usually one higher, for example Versao010
        /// to SpedFiscalArquivoVersao011, and also assigns the result to _arquivoFactory.
        /// </summary>
        private IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> VersaoSpedFiscalFactoryMapper(VersaoSpedFiscal a)
        {
            switch (a)
            {
                case VersaoSpedFiscal.Versao001:
                case VersaoSpedFiscal.Versao002:
                case VersaoSpedFiscal.Versao003:
                case VersaoSpedFiscal.Versao004:
                case VersaoSpedFiscal.Versao005:
                case VersaoSpedFiscal.Versao006:
                case VersaoSpedFiscal.Versao007:
                    // Versions 001 through 007 have no factory, so Init throws for them.
                    throw new NotSupportedException();
                case VersaoSpedFiscal.Versao008:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoDefault>>();
                case VersaoSpedFiscal.Versao009:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao010>>();
                case VersaoSpedFiscal.Versao010:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao011>>();
                case VersaoSpedFiscal.Versao011:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao012>>();
                case VersaoSpedFiscal.Versao012:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao013>>();
                // Versao013 and Versao014 share the Versao014 file class.
                case VersaoSpedFiscal.Versao014:
                case VersaoSpedFiscal.Versao013:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao014>>();
                case VersaoSpedFiscal.Versao015:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao016>>();
                case VersaoSpedFiscal.Versao016:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao017>>();
                case VersaoSpedFiscal.Versao017:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao018>>();
                case VersaoSpedFiscal.Versao018:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao019>>();
                case VersaoSpedFiscal.Versao019:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao020>>();
                // Any enum value not listed above falls back to the Versao013 file class.
                default:
                    return _arquivoFactory = new ArquivoFactory<SpedFiscalFactory<SpedFiscalArquivoVersao013>>();
            }
        }

        /// <summary>
        /// Cache keyed only on date: when the cached inventory has Data equal to b it is returned
        /// even if a differs, otherwise a new one is generated and replaces the cache.
        /// </summary>
        private Inventario GerarArquivoInventario(ValorEscriturarInventario a, DateTime b)
        {
            if (HelperObject.IsNotNull(_inventario)) {
                // DateTime equality compares ticks, so the same day with a different time of day
                // still regenerates the inventory.
                if (!_inventario.Data.Equals(b))
                {
                    var parametros = ParametrosArquivoInventario.Criar().ComData(b).ComValorEscriturar(a);
                    // With DataInventario of 31 Jan and DataFinal of 28 Feb, block H fills the
                    // cache and block K's call reaches this line, leaving the February inventory
                    // cached.
                    _inventario = _inventarioService.GerarArquivoInventario(parametros, HelperObjectId.TryParseReferencia(this._usuarioIdentity.IdEmpresa));
                    return _inventario;
                }
                return _inventario;

            } 
                // First request on this builder: nothing cached yet, so the inventory is always
                // generated and stored.
                var parametros2 = ParametrosArquivoInventario.Criar().ComData(b).ComValorEscriturar(a);
                _inventario = _inventarioService.GerarArquivoInventario(parametros2, HelperObjectId.TryParseReferencia(this._usuarioIdentity.IdEmpresa));
                return _inventario;

        }

        /// <summary>
        /// Delegate target for block H, using the inventory date from the parameters.
        /// </summary>
        private Inventario DisponibilizarBlocoHInicial()
        {
            return (GerarArquivoInventario(_parametros.ValorEscriturarInventario, _parametros.DataInventario));
        }

        /// <summary>
        /// Delegate target for block K, using the period's final date, which may reuse block H's
        /// inventory when the dates match.
        /// </summary>
        private Inventario DisponibilizarBlocoHFinal()
        {
            return (GerarArquivoInventario(_parametros.ValorEscriturarInventario, _parametros.DataFinal));
        }
    }
}
