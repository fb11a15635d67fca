#region 'Using diretivas'
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ChavesPaf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using BsonIgnoreIfNullAttribute = MongoDB.Bson.Serialization.Attributes.BsonIgnoreIfNullAttribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.IndicadoresOperacaoIbsCbs;
using BsonDefaultValueAttribute = MongoDB.Bson.Serialization.Attributes.BsonDefaultValueAttribute;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Data.Core.Interfaces;
#endregion

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    /// <summary>
    /// Classe base para produto e serviço.
    /// </summary>
    [CollectionName("ProdutosServicos")]
    public abstract class ProdutoServico : Entity, IHash, IEntityPaf<ProdutoServico>, IDescricao
    {
        #region 'Construtores'

        /// <summary>
        /// Construtor base de produto ou serviço.
        /// </summary>
        /// <param name="codigoInterno">Código interno.</param>
        /// <param name="descricao">Descrição ou nome do produto/serviço.</param>
        /// <param name="unidadeMedida">Unidade de medida.</param>
        /// <param name="caracteristica">Descrição do complemento do produto/serviço.</param>
        /// <param name="codigoContabil">Código contábil.</param>
        /// <param name="codigoContabilEntrada">Código contábil entrada.</param>
        /// <param name="generoItem">Gênero do item.</param>
        /// <param name="indicadorArredondamentoTruncamento">Indicador de arredondamento ou truncamento.</param>
        /// <param name="observacao">Observação.</param>
        /// <param name="diasPrimeiroContatoPosVenda">Dias para o primeiro contato pós-venda.</param>
        /// <param name="percentualCashback">Percentual de cashback.</param>
        /// <param name="tipoItem">Tipo de item.</param>
        /// <param name="subGrupoReferencia">Sub grupo referência.</param>
        /// <param name="camposPersonalizados">Campos personalizados.</param>
        /// <param name="link">Link do produto em outro sistema externo.</param>
        /// <param name="ativo">Indica se o registro esta ativo no banco de dados.</param>
        /// <param name="versao">Versão do registro.</param>
        /// <param name="id">Id.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ProdutoServico(string codigoInterno, string descricao, string caracteristica, string codigoContabil, string codigoContabilEntrada, GeneroItem generoItem,
            IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro, string observacao, int diasPrimeiroContatoPosVenda, decimal percentualCashback,
            TipoItem tipoItem, UnidadeMedida unidadeMedida, UnidadeMedida unidadeMedidaTributavel, decimal fatorUnidadeMedidaTributavel, ObjectId subGrupoReferencia, string link, IEnumerable<ICampoPersonalizado> camposPersonalizados = null, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // A null list becomes empty, so the duplicate check and the Any test below never see
            // null; CamposPersonalizado stays null when nothing is passed.
            var _camposPersonalizados = camposPersonalizados.ToListEmptyWhenNull();

            // Descricao must have at least one character; it is split for search tokens in
            // AdicionarInformacoesPesquisa, which has no null guard for it.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(unidadeMedida, string.Format(Messages.exception_NaoPodeSerNulo, "UnidadeMedida", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(indicadorProducaoPropriaTerceiro, string.Format(Messages.exception_NaoPodeSerNulo, "IndicadorProducaoPropriaTerceiro", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(indicadorArredondamentoTruncamento, string.Format(Messages.exception_NaoPodeSerNulo, "IndicadorArredondamentoTruncamento", GetType().Name));
            // At most one custom field per TipoPersonalizado; two fields of the same type fail
            // construction before any property is assigned.
            AssertionConcern.AssertArgumentFalse(_camposPersonalizados.GroupBy(x => x.TipoPersonalizado).Any(x => x.Count() > 1), "Campos personalizados com tipo duplicado.");
            UnidadeMedida = unidadeMedida;
            UnidadeMedidaTributavel = unidadeMedidaTributavel;
            FatorUnidadeMedidaTributavel = fatorUnidadeMedidaTributavel;
            CodigoInterno = codigoInterno;
            Descricao = descricao;
            // Empty optional texts are stored as null, so later null checks such as the search
            // tokens treat "" and null alike.
            Caracteristica = caracteristica.IsEmptyUseNull();
            CodigoContabil = codigoContabil.IsEmptyUseNull();
            CodigoContabilEntrada = codigoContabilEntrada.IsEmptyUseNull();
            GeneroItem = generoItem;
            IndicadorArredondamentoTruncamento = indicadorArredondamentoTruncamento;
            IndicadorProducaoPropriaTerceiro = indicadorProducaoPropriaTerceiro;
            Observacao = observacao.IsEmptyUseNull();
            DiasPrimeiroContatoPosVenda = diasPrimeiroContatoPosVenda;
            PercentualCashback = percentualCashback;
            TipoItem = tipoItem;
            SubGrupoReferencia = subGrupoReferencia;
            // Only a non-empty list is stored, so an entity without custom fields keeps
            // CamposPersonalizado null rather than an empty collection.
            if (_camposPersonalizados.Any())
                CamposPersonalizado = _camposPersonalizados;
            Link = link;
            // Vendavel is kept null so the ignore-if-null attribute leaves it out of the stored
            // document.
            Vendavel = null;
            //Utilizado o método virtual ao invés do privado para possibilitar reescrever em uma derivação,Não excluir!
            AdicionarInformacoesPesquisa();
        }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoServico()
        {
        }

        #endregion

        #region 'Atributos'

        /// <summary>
        /// Proxy do produto ou serviço.
        /// </summary>
        public abstract IProdutoServicoProxy ProdutoServicoProxy { get; }

        /// <summary>
        /// Código interno do produto ou serviço.
        /// </summary>
        [UniqueProperty("CodigoInterno")]
        public virtual string CodigoInterno { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Descrição do produto ou serviço.
        /// </summary>
        [Index("Descricao")]
        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Descrição do complemento do produto/serviço.
        /// </summary>
        public virtual string Caracteristica { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }


        /// <summary>
        /// Código contábil.
        /// </summary>
        public virtual string CodigoContabil { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Código contábil entrada.
        /// </summary>
        public virtual string CodigoContabilEntrada { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Gênero do item conforme tabela (02.014, NT2019.001)
        /// </summary>
        public virtual GeneroItem GeneroItem { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Indicador de arredondamento ou truncamento.
        /// </summary>
        public virtual IndicadorArredondamentoTruncamento IndicadorArredondamentoTruncamento { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Indicador de produção própria ou de terceiro.
        /// </summary>
        public virtual IndicadorProducaoPropriaTerceiro IndicadorProducaoPropriaTerceiro { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Observacao
        /// </summary>
        public virtual string Observacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Link
        /// </summary>
        public virtual string Link { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Dias para o primeiro contato pós-venda.
        /// </summary>
        public virtual int DiasPrimeiroContatoPosVenda { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Percentual de cashback.
        /// </summary>
        public virtual decimal PercentualCashback { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Tipo de item conforme tabela (04.014, NT2019.001)
        /// </summary>
        public virtual TipoItem TipoItem { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Unidade de Medida.
        /// </summary>
        public virtual UnidadeMedida UnidadeMedida { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Unidade de Medida Tributável.
        /// </summary>
        public virtual UnidadeMedida UnidadeMedidaTributavel { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Fator Unidade de Medida Tributável.
        /// </summary>
        public virtual decimal FatorUnidadeMedidaTributavel { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Sub Grupo referência do produto ou serviço.
        /// </summary>
        public virtual ObjectId SubGrupoReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Hash para encontrar alterações no cadastro.
        /// </summary>
        public virtual string Hash { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Alterações no cadastro. 
        /// </summary>
        public virtual IEnumerable<ProdutoServicoAlteracaoCadastro> Alteracoes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Campos Personalizados.
        /// </summary>
        public virtual IEnumerable<ICampoPersonalizado> CamposPersonalizado { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Obsoleto
        /// </summary>
        [BsonDefaultValue(true)]
        [BsonIgnoreIfNull]
        [Obsolete]
        public virtual bool? Vendavel { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion

        #region 'Protected'
        /// <summary>
        /// Método utilizado para a setar as informações para a pesquisa.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void AdicionarInformacoesPesquisa()
        {
            // Hyphens and parentheses become spaces before splitting on whitespace, so "Cabo-USB
            // (2m)" yields the tokens "Cabo", "USB" and "2m" plus empty pieces from adjacent
            // separators.
            AdicionarInformacaoPesquisa(Descricao.Replace("-", " ").Replace("(", " ").Replace(")", " ").Split(Array.Empty<char>()));
            // Caracteristica and CodigoInterno may be null, so the null-conditional passes null on
            // to AdicionarInformacaoPesquisa instead of splitting.
            AdicionarInformacaoPesquisa(Caracteristica?.Replace("-", " ").Replace("(", " ").Replace(")", " ").Split(Array.Empty<char>()));
            AdicionarInformacaoPesquisa(CodigoInterno?.Replace("-", " ").Replace("(", " ").Replace(")", " ").Split(Array.Empty<char>()));
            if (CamposPersonalizado is not null)
            {
                foreach (ICampoPersonalizado campoPersonalizado in CamposPersonalizado)
                {
                    // Custom field search text is split only on whitespace, without the hyphen and
                    // parenthesis replacement used for the other fields.
                    AdicionarInformacaoPesquisa(campoPersonalizado.InformacaoPesquisa.Split(Array.Empty<char>()));
                }
            }
        }

        /// <summary>
        /// Método responsável por limpar as informações da pesquisa e recriar as informações da pesquisa do produto e serviço..
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServico RecriarInformacoesPesquisa()
        {
            // Tokens are cleared first so values that changed since the last build do not remain
            // searchable.
            LimparInformacoesPesquisa();
            AdicionarInformacoesPesquisa();
            return this;
        }
        #endregion

        #region 'PAF'

        #region 'Protected'

        /// <summary>
        /// Método responsável por setar o atributo referente a chave paf.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void SetarChavePaf() => Hash = new ChavePaf<ProdutoServico, ChavePafProdutoServicoLayout>(this).Hash;

        #endregion

        #region 'Public'

        /// <summary>
        /// Propriedade responsável por retornar se a chave Paf está valida.
        /// </summary>
        public virtual bool ChavePafValida => new ChavePaf<ProdutoServico, ChavePafProdutoServicoLayout>(this).IsValid;

        /// <summary>
        /// Método responsável por realizar a validação da chave Paf.
        /// </summary>
        /// <param name="produtoServico">Produto ou Serviço que entrara na validação.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ValidarChavePaf(ProdutoServico produtoServico)
        {
            // The key is built from the argument, not from this instance, but a recomputed hash is
            // written onto this instance.
            var chavePaf = new ChavePaf<ProdutoServico, ChavePafProdutoServicoLayout>(produtoServico);

            // Hash is overwritten only when the argument's key is invalid; a valid key leaves the
            // current Hash unchanged.
            if (!chavePaf.IsValid)
                Hash = chavePaf.Hash;
        }

        #endregion

        #endregion

        #region 'Public'
        /// <summary>
        /// Método responsável por verificar se houve alteração no cadastro.
        /// </summary>
        /// <param name="produtoServicoBaseDados">Produto ou serviço do banco de dados.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void VerificarAlteracaoCadastro(ProdutoServico produtoServicoBaseDados)
        {
            // Without a stored version there is nothing to compare, so Alteracoes stays as it is.
            if (produtoServicoBaseDados is null)
            {
                return;
            }

            // A new list is built from the stored history so appending does not change the stored
            // entity's collection; null history starts empty.
            List<ProdutoServicoAlteracaoCadastro> produtoServicoAlteracaoCadastros
                = new(produtoServicoBaseDados.Alteracoes.ToListEmptyWhenNull());

            // Descricao and code changes are checked independently, so one save can append up to
            // two history entries.
            VerificarAlteracaoDescricao(produtoServicoBaseDados, produtoServicoAlteracaoCadastros);
            VerificarAlteracaoCodigo(produtoServicoBaseDados, produtoServicoAlteracaoCadastros);

            Alteracoes = produtoServicoAlteracaoCadastros;
        }
        /// <summary>
        /// Método responsável por verificar se houve alteração na descrição do cadastro.
        /// </summary>
        /// <param name="produtoServico">Produto ou serviço sendo alterado.</param>
        /// <param name="listaAlteracaos">Lista com todas as alterações do produto e serviço até então.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerificarAlteracaoDescricao(ProdutoServico produtoServico, ICollection<ProdutoServicoAlteracaoCadastro> listaAlteracaos)
        {
            // produtoServico is the stored version; its old value is recorded, and equal values
            // add nothing. A null stored Descricao would throw here.
            if (produtoServico.Descricao.Equals(Descricao))
            {
                return;
            }
            // The period starts where the last description change ended, or at the inclusion date
            // when there is none. Example: included on day 1, renamed on day 10 and again on day
            // 20 gives periods 1–10 and 10–20.
            DateTime dataAnteriorAlteracao = (listaAlteracaos.LastOrDefault(x => x is ProdutoServicoAlteracaoCadastroDescricao)
                                              ?.DataFim) ?? produtoServico.DataInclusao;

            string nome = produtoServico.Descricao;

            listaAlteracaos.Add(FluentFactory<ProdutoServicoAlteracaoFactory>.Init()

                .SetarDescricao(nome)
                .SetarDataInicio(dataAnteriorAlteracao)
                .SetarDataFim(DateTime.Now)
                .Criar());
        }

        /// <summary>
        /// Método responsável por verificar se houve alteração no código do cadastro.
        /// </summary>
        /// <param name="produtoServico">Produto ou serviço sendo alterado.</param>
        /// <param name="listaAlteracaos">Lista com todas as alterações do produto e serviço até então.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VerificarAlteracaoCodigo(ProdutoServico produtoServico, ICollection<ProdutoServicoAlteracaoCadastro> listaAlteracaos)
        {
            // Comparison is case-sensitive string equality; a null stored CodigoInterno would
            // throw here.
            if (produtoServico.CodigoInterno.Equals(CodigoInterno))
            {
                return;
            }
            // Uses the same chaining as descriptions, but only over code entries, so the two
            // histories keep separate timelines.
            DateTime dataAnteriorAlteracao = (listaAlteracaos.LastOrDefault
                                                  (x => x is ProdutoServicoAlteracaoCadastroCodigo)?.DataFim) ?? produtoServico.DataInclusao;

            string nome = produtoServico.CodigoInterno;

            listaAlteracaos.Add(FluentFactory<ProdutoServicoAlteracaoFactory>.Init()
                .SetarCodigo(nome)
                .SetarDataInicio(dataAnteriorAlteracao)
                .SetarDataFim(DateTime.Now)
                .Criar());
        }

        /// <summary>
        /// Método responsável por atualizar a unidade de medida.
        /// </summary>
        /// <param name="unidadeMedida">Unidade de medida a ser definida.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AtualizarUnidadeMedida(UnidadeMedida unidadeMedida)
        {
            AssertionConcern.AssertArgumentNotNull(unidadeMedida, string.Format(Messages.exception_NaoPodeSerNulo, "UnidadeMedida", GetType().Name));
            UnidadeMedida = unidadeMedida;

            // UnidadeMedida feeds the PAF key, so the hash is recomputed right after the change;
            // the taxable unit setter below does not recompute it.
            SetarChavePaf();
        }

        /// <summary>
        /// Método responsável por atualizar a unidade de medida Tributável.
        /// </summary>
        /// <param name="unidadeMedida">Unidade de medida a ser definida.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AtualizarUnidadeMedidaTributavel(UnidadeMedida unidadeMedida)
        {
            AssertionConcern.AssertArgumentNotNull(unidadeMedida, string.Format(Messages.exception_NaoPodeSerNulo, "UnidadeMedida", GetType().Name));
            UnidadeMedidaTributavel = unidadeMedida;
        }

        /// <summary>
        /// Método responsável por definir o código interno do produto e serviço.
        /// </summary>
        /// <param name="codigoInterno">Código interno a ser definido.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            // The whole code is added as one token without splitting, and the previous code's
            // token is not removed.
            AdicionarInformacaoPesquisa(CodigoInterno);
            SetarChavePaf();
        }

        /// <summary>
        /// Método responsável por definir a descrição do Produto e Serviço
        /// </summary>
        /// <param name="descricao">Descrição a ser definida.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDescricao(string descricao)
        {
            // Old tokens must be removed using the current Descricao before it is replaced;
            // reversing these steps would leave stale tokens.
            RemoverInformacaoPesquisa(Descricao.Replace("-", " ").Replace("(", " ").Replace(")", " ").Split());
            Descricao = descricao;
            AdicionarInformacaoPesquisa(Descricao.Replace("-", " ").Replace("(", " ").Replace(")", " ").Split());

            // The hash is refreshed last so it reflects the new description.
            SetarChavePaf();
        }

        /// <summary>
        /// Método responsável por retornar todos os códigos de identificação do produto, no caso do produto o código interno,
        /// no caso do serviço não possui código, foi adicionado o virtual para caso alguma especificação poder utilizar outro código.
        /// </summary>
        public virtual IEnumerable<string> ObterIdentificadores() => (string.IsNullOrEmpty(CodigoInterno)) ? new List<string>() : new List<string> { CodigoInterno };

        /// <summary>
        /// Sub grupo referente ao produto ou serviço.
        /// </summary>
        public virtual SubGrupo SubGrupo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// Método responsável por retornar o tipo de produto ou serviço.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoProdutoServico ObterTipo()
        {
            // Checks run in this order and the first match wins, so a type deriving from more than
            // one of these classes gets the earliest one; anything unmatched is Produto.
            if (this is Combustivel)
                return TipoProdutoServico.Combustivel;

            if (this is GLP)
                return TipoProdutoServico.GLP;

            if (this is Medicamento)
                return TipoProdutoServico.Medicamento;

            if (this is Composicao)
                return TipoProdutoServico.Composicao;

            if (this is Servico)
                return TipoProdutoServico.Servico;

            if (this is Decomposicao)
                return TipoProdutoServico.Decomposicao;

            if (this is ProdutoProduzido)
                return TipoProdutoServico.ProdutoProduzido;

            if (this is Vasilhame)
                return TipoProdutoServico.Vasilhame;

            if (this is DerivadoPetroleo)
                return TipoProdutoServico.DerivadoPetroleo;

            return TipoProdutoServico.Produto;
        }

        /// <summary>
        /// Método responsável por obter a chave do gênero fiscal.<br/>
        /// Código do gênero utilizado no Fortes Fiscal.
        /// </summary>
        /// <returns>Código do gênero fiscal.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string ObterGeneroFortesFiscal()
        {
            // Zero is treated as no genre and yields null rather than "00".
            if (GeneroItem == null || GeneroItem.Codigo == 0)
                return null;

            int valor = GeneroItem.Codigo;

            // Always two digits with left zero padding, e.g. 7 becomes "07"; values of 100 or more
            // keep all digits.
            return valor.ToString("00");
        }

        /// <summary>
        /// Método responsável por morfar um produto serviço historico.
        /// </summary>
        /// <param name="percentualComissao">Percentual de comissão.</param>
        /// <param name="marca">Marca.</param>
        /// <param name="unidadeMedida">Unidade de medida.</param>
        /// <param name="setor">Setor.</param>
        /// <param name="localizacao">Localização.</param>
        /// <param name="vasilhameReferencia">Vasilhame referência.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistorico MorfarProdutoServicoHistorico(decimal percentualComissao, Marca marca, UnidadeMedida unidadeMedida = null, Setor setor = null, Localizacao localizacao = null, string vasilhameReferencia = null)
        {
            var produtoServicoProxy = (IProdutoServicoProxy)ProdutoServicoProxy;

            // Components are only set for Decomposicao; other types pass null.
            var componentesHistorico = (this as Decomposicao)?.ComponentesHistorico;
            // Most fields come from the proxy, so subtype-specific data such as fuel, GLP or
            // medicine values are captured in the snapshot.
            return FluentFactory<ProdutoServicoHistoricoFactory>.Init()
                .SetarTipoProdutoServico(produtoServicoProxy.TipoProdutoServico)
                .SetarProdutoServicoReferencia(produtoServicoProxy.Id)
                .SetarDescricao(produtoServicoProxy.Descricao)
                .SetarCodigoInterno(produtoServicoProxy.CodigoInterno)
                .SetarUnidadeMedida(ObterUnidadeMedidaHistorico(unidadeMedida, this))
                .SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel?.MorfarUnidadeMedidaHistorico())
                .SetarFatorUnidadeMedidaTributavel(produtoServicoProxy.FatorUnidadeMedidaTributavel)
                .SetarCodigoBarras(produtoServicoProxy.CodigoBarras)
                .SetarCodigoBarrasTributavel(produtoServicoProxy.CodigoBarrasTributavel)
                .SetarCodigoAtividade(produtoServicoProxy.CodigoAtividade)
                .SetarCnae(produtoServicoProxy.Cnae)
                .SetarIndicadorOperacaoIbsCbs(produtoServicoProxy.IndicadorOperacaoIbsCbs)
                .SetarCfps(produtoServicoProxy.Cfps)
                .SetarCbo(produtoServicoProxy.Cbo)
                .SetarServicoPrestadoEmViaPublica(produtoServicoProxy.ServicoPrestadoEmViaPublica)
                .SetarCodigoAnp(produtoServicoProxy.CodigoAnp)
                .SetarSetor(ObterSetorHistorico(setor, this))
                .SetarPercentualComissao(percentualComissao)
                .SetarIAT(IndicadorArredondamentoTruncamento)
                .SetarIPPT(IndicadorProducaoPropriaTerceiro)
                .SetarCodigoContabil(CodigoContabil)
                .SetarCodigoContabilEntrada(CodigoContabilEntrada)
                .SetarPercentualGlp(produtoServicoProxy.PercentualGlp)
                .SetarPercentualGlpNacional(produtoServicoProxy.PercentualGlpNacional)
                .SetarPercentualGlpImportado(produtoServicoProxy.PercentualGlpImportado)
                .SetarPercentualBioDiesel(produtoServicoProxy.PercentualBioDiesel)
                .SetarPercentualCashback(PercentualCashback)
                .SetarClasseTerapeutica(produtoServicoProxy.ClasseTerapeuticaCodigo)
                .SetarUnidadeMedidaMedicamento(produtoServicoProxy.UnidadeMedidaMedicamentoCodigo)
                .SetarUsoProlongado(produtoServicoProxy.UsoProlongadoCodigo)
                .SetarRegistroMinisterioSaude(produtoServicoProxy.RegistroMinisterioSaude)
                .SetarMotivoIsencaoAnvisa(produtoServicoProxy.MotivoIsencaoAnvisa)
                .SetarComponentes(componentesHistorico)
                .SetarObservacao(produtoServicoProxy.Observacao)
                .SetarLocalizacao(localizacao)
                .SetarMarca(marca)
                .SetarPrecoMaximoConsumidor(produtoServicoProxy.PrecoMaximoConsumidor)
                .SetarMotivoIsencaoAnvisa(produtoServicoProxy.MotivoIsencaoAnvisa)
                .SetarDesdobroNacionalCodigoAtividade(produtoServicoProxy.DesdobroNacionalCodigoAtividade)
                .SetarVasilhameReferencia(vasilhameReferencia)
                .Criar();
        }

        /// <summary>
        /// Método responsável por morfar a unidade de medida do produto serviço historico.
        /// </summary>
        /// <param name="unidadeMedida">unidade de medida.</param>
        /// <param name="produtoServico">Produto.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static UnidadeMedidaHistorico ObterUnidadeMedidaHistorico(UnidadeMedida unidadeMedida, ProdutoServico produtoServico)
            => unidadeMedida?.MorfarUnidadeMedidaHistorico() ?? produtoServico.UnidadeMedida.MorfarUnidadeMedidaHistorico();

        /// <summary>
        /// Método responsável por morfar o setor do produto serviço historico.
        /// </summary>
        /// <param name="setor">Setor.</param>
        /// <param name="produtoServico">Produto.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static SetorHistorico ObterSetorHistorico(Setor setor, ProdutoServico produtoServico)
            => setor?.MorfarSetorHistorico() ?? (produtoServico as Servico)?.Setor?.MorfarSetorHistorico();

        /// <summary>
        /// Método responsável por recriar a chave paf.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServico RecriarChavePaf()
        {
            // Lets callers recompute the hash inline, since this returns the same instance.
            SetarChavePaf();
            return this;
        }
        

        #endregion
    }
}
