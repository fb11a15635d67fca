using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Industrias
{
    /// <summary>
    /// Adds the industry sections to the shared Fortes Fiscal file. The delegates and parameters
    /// given here are passed on unchanged to the three section builders.
    /// </summary>
    public class IndustriasBuilder
    {
        /// <summary>
        /// The instancia
        /// </summary>
        public static IndustriasBuilder _instancia;
        /// <summary>
        /// Gets or sets the action obter estoque escriturado.
        /// </summary>
        /// <value>
        /// The action obter estoque escriturado.
        /// </value>
        public virtual Func<Inventario> ActionObterEstoqueEscriturado
        {
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        /// <summary>
        /// Gets the action obter ordens producao.
        /// </summary>
        /// <value>
        /// The action obter ordens producao.
        /// </value>
        public virtual Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> ActionObterOrdensProducao
        {
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        /// <summary>
        /// Gets the action obter desmontagens.
        /// </summary>
        /// <value>
        /// The action obter desmontagens.
        /// </value>
        public virtual Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> ActionObterDesmontagens
        {
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        /// <summary>
        /// Gets the parametros.
        /// </summary>
        /// <value>
        /// The parametros.
        /// </value>
        public virtual ParametrosArquivoContabilidade Parametros
        {
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] get;
            [CompilerGenerated]
            [MethodImpl(MethodImplOptions.NoInlining)] protected set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IndustriasBuilder" /> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IndustriasBuilder() { }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IndustriasBuilder Init()
        {
            // Returns the one shared builder. Its Parametros and delegates stay set between
            // exports until they are replaced with the Com methods.
            return _instancia ?? (_instancia = new IndustriasBuilder());
        }

        /// <summary>
        /// COMs the parametros.
        /// </summary>
        /// <param name="parametros">The parametros.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IndustriasBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            // This must be set before Build. Build reads the company from it and hands the same
            // object to each section builder.
            Parametros = parametros;
            return this;
        }

        /// <summary>
        /// COMs the action obter estoque escriturado.
        /// </summary>
        /// <param name="actionObterEstoqueEscriturado">The action obter estoque escriturado.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IndustriasBuilder ComActionObterEstoqueEscriturado(Func<Inventario> actionObterEstoqueEscriturado)
        {
            ActionObterEstoqueEscriturado = actionObterEstoqueEscriturado;
            return this;
        }

        /// <summary>
        /// COMs the action obter ordens producao.
        /// </summary>
        /// <param name="actionObterOrdensProducao">The action obter ordens producao.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IndustriasBuilder ComActionObterOrdensProducao(Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> actionObterOrdensProducao)
        {
            ActionObterOrdensProducao = actionObterOrdensProducao;
            return this;
        }

        /// <summary>
        /// COMs the action obter desmontagens.
        /// </summary>
        /// <param name="actionObterDesmontagens">The action obter desmontagens.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IndustriasBuilder ComActionObterDesmontagens(Func<ParametrosArquivoContabilidade, IEnumerable<OrdemProducao>> actionObterDesmontagens)
        {
            ActionObterDesmontagens = actionObterDesmontagens;
            return this;
        }

        /// <summary>
        /// Builds this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Build()
        {
            // Only companies whose system type is RestauranteDelivery get these sections; for any
            // other type Build adds nothing. The company is cast with "as", so if it is not an
            // Emitente the cast gives null and reading Sistema throws a NullReferenceException.
            if ((Parametros.ObterEmpresa() as Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Emitente).Sistema.Tipo != Sistema.RestauranteDelivery) return;

            // Nothing is returned. The Ecp, Ipr and Dmo sections are added, in that order, to the
            // file held by the shared ArquivoFortesFiscalBuilder. Each section builder is itself a
            // shared instance that gets this builder's Parametros and its matching delegate at
            // each call. The production-order and disassembly delegates have the same type, so
            // swapping them would still compile but would put the orders in the wrong sections.
            ArquivoFortesFiscalBuilder.GetInstance().Arquivo()
                .ComEcp(EstoqueEscrituradoBuilder.GetInstance().ComParametros(Parametros).ComActionObterEstoqueEscriturado(ActionObterEstoqueEscriturado).Build() /*Estoques Escriturados*/)
                .ComIpr(OrdensProducaoBuilder.GetInstance().ComParametros(Parametros).ComActionObterOrdensProducao(ActionObterOrdensProducao).Build())
                .ComDmo(DesmontagemBuilder.GetInstance().ComParametros(Parametros).ComActionObterDesmontagens(ActionObterDesmontagens).Build());
        }
    }
}
