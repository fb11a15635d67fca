using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Rules;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Numerics;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposNaturezaExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposDocumentoExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao
{
    /// <summary>
    /// Entidade que representa uma Declaração de Exportaçãos do sistema
    /// </summary>
    [CollectionNameAttribute("DeclaracoesExportacao")]
    public class DeclaracaoExportacao : Entity, IEntityEmpresa
    {
        /// <summary>
        /// Contrutor para criação da Declaração de Exportação
        /// </summary>
        /// <param name="empresaReferencia">Id da empresa utilizada no sistema</param>
        /// <param name="tipoDocumentoExportacao">Tipo do documento Exportação</param>
        /// <param name="numero">Número do documento Exportação</param>
        /// <param name="data">Data do documento Exportação</param>
        /// <param name="tipoNaturezaExportacao">Tipo da natureza Exportação</param>
        /// <param name="numeroRegistro">Número do Registro Exportação</param>
        /// <param name="dataRegistro">Data do Registro Exportação</param>
        /// <param name="numeroConhecimentoEmbarque">Número do Conhecimento Exportação</param>
        /// <param name="dataConhecimentoEmbarque">Data do Conhecimento da Exportação</param>
        /// <param name="dataAverbacao">Data da Averbação da Exportação</param>
        /// <param name="tipoConhecimentoEmbarque">Tipo do Conhecimento da Exportação</param>
        /// <param name="pais">País de destino da Exportação</param>
        /// <param name="notasFiscaisEletronicasSaidaExportacao">Notas fiscais de saída quando exportação</param>
        /// <param name="ativo">Situação indicativa do registro</param>
        /// <param name="versao">Representa a versão atual do registro</param>
        /// <param name="id">Identificador do registo no sistema</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeclaracaoExportacao(ObjectId empresaReferencia, TipoDocumentoExportacao tipoDocumentoExportacao, string numero, DateTime data, TipoNaturezaExportacao tipoNaturezaExportacao, string numeroRegistro, DateTime dataRegistro, string numeroConhecimentoEmbarque, DateTime dataConhecimentoEmbarque, DateTime dataAverbacao, TipoConhecimentoEmbarque tipoConhecimentoEmbarque, Pais pais, IEnumerable<NotaFiscalEletronicaSaidaExportacao> notasFiscaisEletronicasSaidaExportacao, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // An unset company id fails here; the factory leaves the id at its default when the
            // text does not parse, so a bad id surfaces at this check rather than in the setter.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));
            // Numero must be between 1 and 11 characters, so an empty number is refused.
            AssertionConcern.AssertArgumentLength(numero, 1, 11, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
            // NumeroRegistro accepts anything from empty up to 12 characters.
            AssertionConcern.AssertArgumentLength(numeroRegistro, 0, 12, string.Format(Messages.exception_Invalido, "NumeroRegistro", GetType().Name));
            // Only this number is coalesced to empty before the check, so a null bill-of-lading
            // number passes and is stored as null below.
            AssertionConcern.AssertArgumentLength(numeroConhecimentoEmbarque ?? string.Empty, 0, 18, string.Format(Messages.exception_Invalido, "NumeroConhecimentoEmbarque", GetType().Name));
            // Only Data is checked against DateTime.MinValue; the registration, bill-of-lading and
            // endorsement dates are accepted even when left at their default.
            AssertionConcern.AssertArgumentNotEquals(data, DateTime.MinValue, string.Format(Messages.exception_NaoPodeSerNulo, "Data", GetType().Name));
            // A null here usually comes from TipoDocumentoExportacaoFactory, which returns null
            // for an unknown code.
            AssertionConcern.AssertArgumentNotNull(tipoDocumentoExportacao, string.Format(Messages.exception_NaoPodeSerNulo, "TipoDocumentoExportacao", GetType().Name));
            // A null here usually comes from TipoNaturezaExportacaoFactory, which returns null for
            // an unknown code.
            AssertionConcern.AssertArgumentNotNull(tipoNaturezaExportacao, string.Format(Messages.exception_NaoPodeSerNulo, "TipoNaturezaExportacao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(tipoConhecimentoEmbarque, string.Format(Messages.exception_NaoPodeSerNulo, "TipoConhecimentoEmbarque", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pais, string.Format(Messages.exception_NaoPodeSerNulo, "Pais", GetType().Name));
            // A null sequence becomes an empty list, so it fails the range check below instead of
            // throwing while being counted.
            var notasFiscaisEletronicasSaidaExportacaoList = notasFiscaisEletronicasSaidaExportacao.ToListEmptyWhenNull();
            // Between 1 and 100 linked invoices; for example 0 or 101 is refused.
            AssertionConcern.AssertArgumentRange(notasFiscaisEletronicasSaidaExportacaoList.Count, 1, 100, string.Format(Messages.exception_Invalido, "NotasFiscaisEletronicasSaidaExportacao", GetType().Name));

            // Nothing is assigned until every check above passes, so a failed check leaves no
            // half-filled declaration.
            EmpresaReferencia = empresaReferencia;
            TipoDocumentoExportacao = tipoDocumentoExportacao;
            Numero = numero;
            Data = data;
            TipoNaturezaExportacao = tipoNaturezaExportacao;
            NumeroRegistro = numeroRegistro;
            DataRegistro = dataRegistro;
            NumeroConhecimentoEmbarque = numeroConhecimentoEmbarque;
            DataConhecimentoEmbarque = dataConhecimentoEmbarque;
            DataAverbacao = dataAverbacao;
            TipoConhecimentoEmbarque = tipoConhecimentoEmbarque;
            Pais = pais;
            // The materialised list is stored, so later changes to the caller's sequence or
            // deferred query are not seen here.
            NotasFiscaisEletronicasSaidaExportacao = notasFiscaisEletronicasSaidaExportacaoList;

            // Only Numero is registered as search text; the other fields are not added for lookup.
            AdicionarInformacaoPesquisa(Numero);
        }

        #region Propriedades

        /// <summary>
        /// Id da empresa utilizada no sistema
        /// </summary>
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        /// <summary>
        /// Tipo do documento da Exportação
        /// </summary>
        public virtual TipoDocumentoExportacao TipoDocumentoExportacao { get; protected set; }
        /// <summary>
        /// Número do documento da Exportação
        /// </summary>
        public virtual string Numero { get; protected set; }
        /// <summary>
        /// Data do documento da Exportação
        /// </summary>
        public virtual DateTime Data { get; protected set; }
        /// <summary>
        /// Tipo da Natureza da Exportação
        /// </summary>
        public virtual TipoNaturezaExportacao TipoNaturezaExportacao { get; protected set; }
        /// <summary>
        /// Número do Registro da Exportação
        /// </summary>
        public virtual string NumeroRegistro { get; protected set; }
        /// <summary>
        /// Data do Registro da Exportação
        /// </summary>
        public virtual DateTime DataRegistro { get; protected set; }
        /// <summary>
        /// Número do Conhecimento da Exportação
        /// </summary>
        public virtual string NumeroConhecimentoEmbarque { get; protected set; }
        /// <summary>
        /// Data do Conhecimento do Embarque da Exportação
        /// </summary>
        public virtual DateTime DataConhecimentoEmbarque { get; protected set; }
        /// <summary>
        /// Data da Averbação da Exportação
        /// </summary>
        public virtual DateTime DataAverbacao { get; protected set; }
        /// <summary>
        /// Tipo do Conhecimento da Exportação
        /// </summary>
        public virtual TipoConhecimentoEmbarque TipoConhecimentoEmbarque { get; protected set; }
        /// <summary>
        /// País de destino da Exportação
        /// </summary>
        public virtual Pais Pais { get; protected set; }
        /// <summary>
        /// Notas de saídas de exportação
        /// </summary>
        public virtual IEnumerable<NotaFiscalEletronicaSaidaExportacao> NotasFiscaisEletronicasSaidaExportacao { get; protected set; }
        #endregion

        /// <summary>
        /// Construtor padrão da Declaração de Exportação
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeclaracaoExportacao()
        {
        }
    }
}
