/*
 * Models a service item on top of ProdutoServico. The constructor first passes the shared item
 * data to the base constructor, then requires a CodigoAtividade, turns a null image into an empty
 * array, stores the service-specific tax and classification fields, and finally calls
 * SetarChavePaf. All properties have protected setters, so AtualizarDesdobroNacional is this
 * class's only public way to change state after construction. The ProdutoServicoProxy getter
 * builds a new proxy from the current property values on every read and tags it as a service.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Utility;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.IndicadoresOperacaoIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TamanhosPersonalizacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos
{
    public class Servico : ProdutoServico
    {
        /// <summary>
        /// The base constructor runs before any check here, so the common fields are handled first.
        /// Optional arguments default to no custom fields, an active item and default versao and
        /// id, and all of these go straight to the base.
        /// </summary>
        public Servico(
            CodigoAtividade codigoAtividade,
            Setor setor,
            string codigoInterno,
            string descricao,
            string caracteristica,
            string codigoContabil,
            string codigoContabilEntrada,
            GeneroItem generoItem,
            IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento,
            IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro,
            string observacao,
            int diasPrimeiroContatoPosVenda,
            decimal percentualCashback,
            TipoItem tipoItem,
            UnidadeMedida unidadeMedida,
            UnidadeMedida unidadeMedidaTributavel,
            decimal fatorUnidadeMedidaTributavel,
            ObjectId subGrupoReferencia,
            Cnae cnae,
            Cfps cfps,
            string cbo,
            bool servicoPrestadoEmViaPublica,
            string link,
            string desdobroNacionalCodigoAtividade,
            byte[] imagem,
            IndicadorOperacaoIbsCbs indicadorOperacaoIbsCbs,
            string codigoMunicipalServico,
            AnexoSimplesNacional anexoSimplesNacional,
            IEnumerable<ICampoPersonalizado> camposPersonalizados = null,
            bool ativo                                   = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id                                  = default(ObjectId))
            : base(
                codigoInterno,
                descricao,
                caracteristica,
                codigoContabil,
                codigoContabilEntrada,
                generoItem,
                indicadorArredondamentoTruncamento,
                indicadorProducaoPropriaTerceiro,
                observacao,
                diasPrimeiroContatoPosVenda,
                percentualCashback,
                tipoItem,
                unidadeMedida,
                unidadeMedidaTributavel,
                fatorUnidadeMedidaTributavel,
                subGrupoReferencia,
                link,
                camposPersonalizados,
                ativo,
                versao,
                id)
        {
            // A null codigoAtividade throws, and this happens only after the base constructor has
            // finished. The message names the field and the runtime type from GetType(), so a
            // subclass reports its own type name.
            Validation.AssertionConcern.AssertArgumentNotNull(
                codigoAtividade,
                string.Format(Messages.exception_NaoPodeSerNulo, "CodigoAtividade", GetType()));

            // Replacing null with a zero-length array means Imagem is never null on an instance
            // built by this constructor. An instance built by the parameterless constructor still
            // starts with Imagem null.
            if (imagem == null)
            {
                imagem = new byte[0];
            }

            Imagem                            = imagem;
            CodigoAtividade                   = codigoAtividade;
            // Setor, Cnae, Cfps, Cbo and the other service fields are stored as given, with no
            // null or format checks.
            Setor                             = setor;
            Cnae                              = cnae;
            Cfps                              = cfps;
            Cbo                               = cbo;
            CodigoMunicipalServico            = codigoMunicipalServico;
            IndicadorOperacaoIbsCbs           = indicadorOperacaoIbsCbs;
            ServicoPrestadoEmViaPublica       = servicoPrestadoEmViaPublica;
            DesdobroNacionalCodigoAtividade   = desdobroNacionalCodigoAtividade;
            AnexoSimplesNacional              = anexoSimplesNacional;

            // This call comes after every assignment above, so anything it reads from this
            // instance is already set.
            SetarChavePaf();
        }

        /// <summary>
        /// This constructor skips the CodigoAtividade check and the image normalization, so all
        /// properties keep their type defaults.
        /// </summary>
        public Servico()
        {
        }

        #region Propriedades

        /// <summary>
        /// The properties are virtual with protected setters, so only this class, its subclasses or
        /// overriding members can assign them.
        /// </summary>
        public virtual CodigoAtividade CodigoAtividade { get; protected set; }

        public virtual Setor Setor { get; protected set; }

        public virtual Cnae Cnae { get; protected set; }

        public virtual IndicadorOperacaoIbsCbs IndicadorOperacaoIbsCbs { get; protected set; }

        public virtual Cfps Cfps { get; protected set; }

        public virtual AnexoSimplesNacional AnexoSimplesNacional { get; protected set; }        

        public virtual byte[] Imagem { get; protected set; }

        public virtual string Cbo { get; protected set; }

        public virtual string CodigoMunicipalServico { get; protected set; }

        public virtual bool ServicoPrestadoEmViaPublica { get; protected set; }

        public virtual string DesdobroNacionalCodigoAtividade { get; protected set; }

        #endregion

        #region Metodos

        /// <summary>
        /// The value is stored as given, including null or empty, with no validation. The next read
        /// of ProdutoServicoProxy reflects the new value.
        /// </summary>
        public virtual void AtualizarDesdobroNacional(string desdobro)
        {
            DesdobroNacionalCodigoAtividade = desdobro;
        }

        #endregion

        #region Proxys

        /// <summary>
        /// This is a computed property, not a stored one. Each access builds a new proxy, so
        /// changes made after an earlier read are not visible in that earlier proxy.
        /// </summary>
        public override IProdutoServicoProxy ProdutoServicoProxy
        {
            get
            {
                // UnidadeMedida is dereferenced directly, so it must be non-null or this getter
                // throws NullReferenceException. UnidadeMedidaTributavel and Setor use ?., so when
                // either is null the proxy receives null for it. The Id is passed as the
                // ObjectId's string form, for example a default ObjectId gives its all-zero hex
                // text.
                return  FluentFactory<ProdutoServicoProxyFactory>.Init()
                            .SetarTipoProdutoServico(Infrastructure.Crosscutting.Enum.TipoProdutoServico.Servico)
                            .SetarId(Id.ToString())
                            .SetarCodigoInterno(CodigoInterno)
                            .SetarDescricao(Descricao)
                            .SetarUnidadeMedida(UnidadeMedida.UnidadeMedidaProxy)
                            .SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel?.UnidadeMedidaProxy)
                            .SetarFatorUnidadeMedidaTributavel(FatorUnidadeMedidaTributavel)
                            .SetarCodigoAtividade(CodigoAtividade)
                            .SetarCnae(Cnae)
                            .SetarAnexoSimplesNacional(AnexoSimplesNacional)
                            .SetarCfps(Cfps)
                            .SetarCbo(Cbo)
                            .SetarCodigoMunicipalServico(CodigoMunicipalServico)
                            .SetarIndicadorOperacaoIbsCbs(IndicadorOperacaoIbsCbs)
                            .SetarServicoPrestadoEmViaPublica(ServicoPrestadoEmViaPublica)
                            .SetarSetor(Setor?.SetorProxy)
                            .SetarObservacao(Observacao)
                            .SetarDesdobroNacionalCodigoAtividade(DesdobroNacionalCodigoAtividade)
                            .Criar();
            }
        }

        #endregion
    }
}
