/*
 * Builds an EFD-Contribuições file from domain data. The constructor picks a file factory from the
 * version in the parameters. The Com* methods store the inputs, and GerarArquivo hands them block
 * by block to each block class, all writing into that one factory. SalvarAquivo then asks the
 * factory's version to save and returns its content lines. Static AlimentarQntRegistros calls on
 * blocks 0, A, C and D run before generation, when it fails, and after saving.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public class ArquivoEfdContribuicaoBuilder
    {
        private ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> _efdContribuicao;
        private IEnumerable<Movimentacao> _movimentacaos;
        private IEnumerable<Pessoa> _contabilistas;
        /// <summary>
        /// Set only in the constructor and passed to blocks 0, A, C and D during generation.
        /// </summary>
        private readonly ParametrosArquivoEfdContribuicao _parametros;
        private IEnumerable<Pessoa> _empresas;
        /// <summary>
        /// Shared by blocks 0, A, C and D. Each Com* method stores the caller's reference, so later
        /// changes the caller makes to these lists are seen at generation time.
        /// </summary>
        private List<ProdutoServicoEmpresa> _produtoServicoEmpresas;
        private List<TributacaoEstadual> _tributacaoEstaduals;
        private List<Inutilizacao> _inutilizacaos;
        private IEnumerable<MovimentacaoCtrc> _movimentacoesCtrc;
        private IEnumerable<ConhecimentoTransporteEletronico> _conhecimentosTransporteEletronico;
        private IEnumerable<RegistroPafEcf> _registrosR;
        private IEnumerable<PlanoContaContabil> _planosContaContabeis;
        private IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;

        /// <summary>
        /// The factory is chosen before any data is supplied. Versions zero and one throw
        /// NotSupportedException here, so Init fails for them.
        /// </summary>
        private ArquivoEfdContribuicaoBuilder(ParametrosArquivoEfdContribuicao parametros)
        {
            _efdContribuicao = DefinirVersao(parametros.Versao);
            _parametros = parametros;
        }

        /// <summary>
        /// Only the parameters reach the constructor. Every input list must be supplied through the
        /// Com* methods before GerarArquivo.
        /// </summary>
        public static ArquivoEfdContribuicaoBuilder Init(ParametrosArquivoEfdContribuicao parametros, IInventarioService inventarioService, IUsuarioIdentity usuarioIdentity)
        {
            return new ArquivoEfdContribuicaoBuilder(parametros);
        }

        /// <summary>
        /// Each Com* setter replaces any value set earlier and returns this builder so calls can be
        /// chained.
        /// </summary>
        public virtual ArquivoEfdContribuicaoBuilder ComEmpresas(IEnumerable<Pessoa> empresas)
        {
            _empresas = empresas;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            _movimentacaos = movimentacoes;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComContabilistas(IEnumerable<Pessoa> contabilistas)
        {
            _contabilistas = contabilistas;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComProdutosServicosEmpresa(List<ProdutoServicoEmpresa> produtoServicosEmpresa)
        {
            _produtoServicoEmpresas = produtoServicosEmpresa;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComTributacoesEstaduais(List<TributacaoEstadual> tributacoesEstaduais)
        {
            _tributacaoEstaduals = tributacoesEstaduais;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComInutilizacoes(List<Inutilizacao> inutilizacaos)
        {
            _inutilizacaos = inutilizacaos;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComMovimentacoesCtrc(IEnumerable<MovimentacaoCtrc> movimentacoesCtrc)
        {
            _movimentacoesCtrc = movimentacoesCtrc;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComConhecimentosTransporteEletronico(IEnumerable<ConhecimentoTransporteEletronico> conhecimentosTransporteEletronico)
        {
            _conhecimentosTransporteEletronico = conhecimentosTransporteEletronico;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComRegistrosR(IEnumerable<RegistroPafEcf> registrosR)
        {
            _registrosR = registrosR;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComPlanosContaContabeis(IEnumerable<PlanoContaContabil> planosContaContabeis)
        {
            _planosContaContabeis = planosContaContabeis;
            return this;
        }

        public virtual ArquivoEfdContribuicaoBuilder ComProdutoServicoRepositorioWrite(IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite)
        {
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
            return this;
        }

        /// <summary>
        /// Expects the Com* inputs to be set. Each block receives only the inputs it takes, for
        /// example movements go to A, C, D and M, while F, I, P and 1 get only the factory.
        /// </summary>
        public virtual ArquivoEfdContribuicaoBuilder GerarArquivo()
        {
            AlimentarQntNasRespectivasChaves();
            try
            {
                // Blocks run in file order, 0, A, C, D, F, I, M, P, 1. Every block appends to the
                // same factory, so this order is the order of the written records.
                ArquivoEfdContribuicaoBloco0
                    .Init(_empresas, _contabilistas, _produtoServicoEmpresas, _tributacaoEstaduals, _planosContaContabeis, _produtoServicoRepositoryWrite)
                    .CriarBloco0(_parametros, _efdContribuicao);

                ArquivoEfdContribuicaoBlocoA
                    .Init(_movimentacaos, _produtoServicoEmpresas)
                    .CriarBlocoA(_parametros, _efdContribuicao);

                ArquivoEfdContribuicaoBlocoC.Init(_movimentacaos, _inutilizacaos, _registrosR, _produtoServicoEmpresas)
                    .CriarBlocoC(_parametros, _efdContribuicao);

                ArquivoEfdContribuicaoBlocoD.Init(_movimentacaos, _movimentacoesCtrc, _conhecimentosTransporteEletronico, _produtoServicoEmpresas)
                    .CriarBlocoD(_parametros, _efdContribuicao);

                ArquivoEfdContribuicaoBlocoF.Init().CriarBlocoF(_efdContribuicao);

                ArquivoEfdContribuicaoBlocoI.Init().CriarBlocoI(_efdContribuicao);

                ArquivoEfdContribuicaoBlocoM.Init(_movimentacaos).CriarBlocoM(_efdContribuicao);

                ArquivoEfdContribuicaoBlocoP.Init().CriarBlocoP(_efdContribuicao);

                ArquivoEfdContribuicaoBloco1.Init().CriarBloco1(_efdContribuicao);

                // Record 0990 of block 0 is created only after block 1 has been written, not
                // together with the rest of block 0.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0990(_efdContribuicao);
            }
            catch
            {
                // On any failure the block tallies are fed again before the exception is rethrown.
                // The bare throw keeps the original stack trace.
                AlimentarQntNasRespectivasChaves();
                throw;
            }
            return this;
        }

        /// <summary>
        /// Call after GerarArquivo. The content returned is the version's ConteudoDoArquivo as it
        /// stands after Salvar.
        /// </summary>
        public virtual IEnumerable<string> SalvarAquivo()
        {
            try
            {
                _efdContribuicao.Arquivo.Versao.Salvar();

                // The return value is evaluated before the finally block runs, so the content is
                // read before the tallies are fed again.
                return _efdContribuicao.Arquivo.Versao.ConteudoDoArquivo;
            }
            finally
            {
                // Runs both when saving succeeds and when it throws.
                AlimentarQntNasRespectivasChaves();
            }
        }

        /// <summary>
        /// Always calls these four blocks in this order. Blocks F, I, M, P and 1 take no part in
        /// it.
        /// </summary>
        private static void AlimentarQntNasRespectivasChaves()
        {
            ArquivoEfdContribuicaoBloco0.AlimentarQntRegistros();
            ArquivoEfdContribuicaoBlocoA.AlimentarQntRegistros();
            ArquivoEfdContribuicaoBlocoC.AlimentarQntRegistros();
            ArquivoEfdContribuicaoBlocoD.AlimentarQntRegistros();
        }

        /// <summary>
        /// Also assigns the new factory to the field and returns it. Version two and any value with
        /// no case of its own get the same default factory type.
        /// </summary>
        private ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> DefinirVersao(Versao versao)
        {
            switch (versao)
            {
                case Versao.CampoZeroGuiaPrestador:
                case Versao.CampoUmGuiaPrestador:
                    throw new NotSupportedException();
                case Versao.CampoDoisGuiaPrestador:
                    return _efdContribuicao = new ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>>();
                default:
                    return _efdContribuicao = new ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>>();
            }
        }

        /// <summary>
        /// This public constructor sets neither the factory nor the parameters. GerarArquivo and
        /// SalvarAquivo use both.
        /// </summary>
        public ArquivoEfdContribuicaoBuilder()
        {
        }
    }
}
