/*
 * Holds one company's settings for generating the inventory file, persisted as a document in the
 * collection named on the class. Every value arrives through the parameterised constructor, and
 * the protected setters keep outside callers from changing it afterwards. Only the company
 * reference is checked; the flags, enums and numbers are stored exactly as passed.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais;

[CollectionName("ParametrosArquivoInventario")]
public class ParametrosArquivoInventario :
    EntityBase,
    IEntityEmpresa
{
    #region Properties Mapping
    /// <summary>
    /// Marked for indexing because this reference ties each settings record to its company.
    /// </summary>
    [Index("EmpresaReferencia")]
    public virtual ObjectId EmpresaReferencia { get; protected set; }
    public virtual bool GerarEstoqueZeradoOuNegativo { get; protected set; }
    public virtual TiposTributacaoInventario TiposTributacaoInventario { get; protected set; }
    public virtual ValorEscriturarInventario ValorEscriturarInventario { get; protected set; }
    public virtual bool MostrarSomenteProdutosAtivos { get; protected set; }
    public virtual Modelo Modelo { get; protected set; }
    public virtual int CodigoEmpresaSistemaContabilidade { get; protected set; }
    public virtual int NumeroLivro { get; protected set; }
    public virtual int NumeroFolha { get; protected set; }
    public virtual bool ImprimirTipoItem { get; protected set; }
    #endregion

    #region Constructor EF
    /// <summary>
    /// Leaves every property at its default, including an empty company reference, so it bypasses
    /// the check the other constructor makes.
    /// </summary>
    public ParametrosArquivoInventario()
    {
    }
    #endregion

    #region Constructor

    /// <summary>
    /// The id defaults to an empty ObjectId and is passed to the base class unchanged.
    /// </summary>
    public ParametrosArquivoInventario(ObjectId empresaReferencia, bool gerarEstoqueZeradoOuNegativo, TiposTributacaoInventario tiposTributacaoInventario, ValorEscriturarInventario valorEscriturarInventario, bool mostrarSomenteProdutosAtivos, Modelo modelo, int codigoEmpresaSistemaContabilidade, int numeroLivro, int numeroFolha, bool imprimirTipoItem, ObjectId id = default)
        : base(id)
    {
        // Rejects a default or empty company reference before any property is assigned; the
        // message names the property and the runtime type.
        AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));

        EmpresaReferencia = empresaReferencia;

        GerarEstoqueZeradoOuNegativo = gerarEstoqueZeradoOuNegativo;

        TiposTributacaoInventario = tiposTributacaoInventario;

        ValorEscriturarInventario = valorEscriturarInventario;

        MostrarSomenteProdutosAtivos = mostrarSomenteProdutosAtivos;

        Modelo = modelo;

        // These three numbers are not range-checked, so zero or negative values are stored as
        // given.
        CodigoEmpresaSistemaContabilidade = codigoEmpresaSistemaContabilidade;

        NumeroLivro = numeroLivro;

        NumeroFolha = numeroFolha;

        ImprimirTipoItem = imprimirTipoItem;
    }
    #endregion
}
