/*
 * Represents a fuel nozzle stored in the "Bicos" collection and tied to one company. It holds a
 * positive number, a concentrator code, a return position, and ids for a fuel product and an
 * optional price table. The constructor validates its input and stores each id together with its
 * loaded object. The loaded objects are skipped by the ShouldSerialize methods, so only the ids
 * are kept. After loading, call SetarInformacoes or PreencherProdutoEmpresa to fill ProdutoEmpresa
 * from given collections before RetornarPrecoVigente can read a price.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    [CollectionName("Bicos")]
    public class Bico : Entity, IEntityEmpresa
    {
        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bico()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bico(ObjectId empresaReferencia, int numero, string bicoConcentrador,
            int posicaoRetorno, ProdutoServicoEmpresa produtoEmpresa,
            TabelaPreco tabelaPreco, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // The company id must not be default or empty. The message labels this field
            // "Emitente".
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Emitente", GetType().Name));
            // This null check must come before the next line, which dereferences
            // produtoEmpresa.ProdutoServico.
            AssertionConcern.AssertArgumentNotNull(produtoEmpresa, string.Format(Messages.exception_NaoPodeSerNulo, "ProdutoServicoEmpresa", GetType().Name));
            // Only products whose ProdutoServico is a Combustivel can be attached to a nozzle.
            AssertionConcern.AssertArgumentTrue(produtoEmpresa.ProdutoServico.Is<Combustivel>(), string.Format(Messages.exception_Invalido, "ProdutoServicoEmpresa", GetType().Name));
            AssertionConcern.AssertArgumentFalse(numero <= 0, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
            // Requires a length of at least one, so an empty concentrator code is rejected.
            AssertionConcern.AssertArgumentLength(bicoConcentrador, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "BicoConcentrador", GetType().Name));
            AssertionConcern.AssertArgumentFalse(posicaoRetorno <= 0, string.Format(Messages.exception_Invalido, "PosicaoRetorno", GetType().Name));
            EmpresaReferencia = empresaReferencia;
            Numero = numero;
            BicoConcentrador = bicoConcentrador;
            PosicaoRetorno = posicaoRetorno;
            ProdutoEmpresaReferencia = produtoEmpresa.Id;
            // A price table is optional. When it is null, the reference becomes a parameterless
            // ObjectId instead of throwing.
            TabelaPrecoReferencia = tabelaPreco?.Id ?? new ObjectId();
            ProdutoEmpresa = produtoEmpresa;
            TabelaPreco = tabelaPreco;
            // Copies the product's search terms and then the nozzle number, so a search by either
            // finds this nozzle.
            AdicionarInformacaoPesquisa(produtoEmpresa.InformacoesPesquisa);
            AdicionarInformacaoPesquisa(numero.ToString());
        }

        public virtual int Numero { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual string BicoConcentrador { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual int PosicaoRetorno { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual ObjectId ProdutoEmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        public virtual ProdutoServicoEmpresa ProdutoEmpresa { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        /// <summary>
        /// Returns false so that serializers following this convention store only
        /// ProdutoEmpresaReferencia, not the whole product.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ShouldSerializeProdutoEmpresa()
        {
            return false;
        }

        public virtual TabelaPreco TabelaPreco { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual ObjectId TabelaPrecoReferencia { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        /// <summary>
        /// Returns false for the same reason, so only TabelaPrecoReferencia is stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ShouldSerializeTabelaPreco()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarInformacoes(IEnumerable<TabelaPreco> tabelasPreco, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {
            // Looks up both objects by their stored ids. An id with no match leaves the property
            // null rather than throwing.
            var prod = produtosEmpresa.FirstOrDefault(a => a.Id.Equals(ProdutoEmpresaReferencia));
            TabelaPreco = tabelasPreco.FirstOrDefault(a => a.Id.Equals(TabelaPrecoReferencia));
            ProdutoEmpresa = prod;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Bico PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas)
        {
            // Resolves only the product and returns this, so calls can be chained, for example
            // across a query result.
            ProdutoEmpresa = produtoServicoEmpresas.FirstOrDefault(a => a.Id.Equals(ProdutoEmpresaReferencia));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual decimal RetornarPrecoVigente()
        {
            // Needs ProdutoEmpresa to be resolved first. It points the shared product at this
            // nozzle's price table, which changes the product object, and then reads the current
            // sale price from it.
            ProdutoEmpresa.SetarTabelaPreco(TabelaPrecoReferencia);
            return ProdutoEmpresa.Preco.PrecoVendaVigente;
        }
    }
}
