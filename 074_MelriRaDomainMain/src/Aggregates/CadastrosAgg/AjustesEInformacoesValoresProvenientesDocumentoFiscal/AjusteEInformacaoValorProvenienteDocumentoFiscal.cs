/*
 * Defines a code-and-description record that is stored in a named collection, with Codigo marked
 * as unique. The public constructor registers both values as search information. Each "Com" method
 * sets one value on the current instance and then returns a new copy built from all the fields.
 * The receiver therefore keeps the change as well as the returned object.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AjustesEInformacoesValoresProvenientesDocumentoFiscal
    {
    [CollectionName("AjustesEInformacoesValoresProvenientesDocumentoFiscal")]
    public class AjusteEInformacaoValorProvenienteDocumentoFiscal : Entity
        {
        #region [ Propriedades ]

        [UniqueProperty("Codigo")]
        public virtual string Codigo { get; protected set; }
        public virtual string Descricao { get; protected set; }

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// Used only by Criar. It leaves Codigo and Descricao null and adds no search information,
        /// unlike the public constructor.
        /// </summary>
        private AjusteEInformacaoValorProvenienteDocumentoFiscal()
            {
            AddInformationFormatAndNotifyOnPropertyChanged();
            }
        public AjusteEInformacaoValorProvenienteDocumentoFiscal(string codigo, string descricao, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(ativo, versao, id)
            {
            Codigo = codigo;
            Descricao = descricao;
            // Search entries come from the values passed in, so each copy made by Copiar registers
            // the values current at that moment.
            AdicionarInformacaoPesquisa(Codigo);
            AdicionarInformacaoPesquisa(Descricao);
            }
        #endregion

        #region [ Métodos ]

        #region [ Criação ]

        public static AjusteEInformacaoValorProvenienteDocumentoFiscal Criar()
            {
            return new AjusteEInformacaoValorProvenienteDocumentoFiscal();
            }

        /// <summary>
        /// Passes Ativo, Versao and Id through, so the copy keeps the same identity and version as
        /// this instance.
        /// </summary>
        private AjusteEInformacaoValorProvenienteDocumentoFiscal Copiar()
            {
            return new AjusteEInformacaoValorProvenienteDocumentoFiscal(Codigo, Descricao, Ativo, Versao, Id);
            }

        public virtual AjusteEInformacaoValorProvenienteDocumentoFiscal ComCodigo(string codigo)
            {
            Codigo = codigo;
            return Copiar();
            }

        public virtual AjusteEInformacaoValorProvenienteDocumentoFiscal ComDescricao(string descricao)
            {
            Descricao = descricao;
            return Copiar();
            }

        public virtual AjusteEInformacaoValorProvenienteDocumentoFiscal ComAtivo(bool ativo)
            {
            Ativo = ativo;
            return Copiar();
            }

        public virtual AjusteEInformacaoValorProvenienteDocumentoFiscal ComVersao(TimeSpan versao)
            {
            Versao = versao;
            return Copiar();
            }

        public virtual AjusteEInformacaoValorProvenienteDocumentoFiscal ComId(string id)
            {
            // The string goes through HelperObjectId.TryParseReferencia before it is assigned,
            // rather than being parsed directly here.
            Id = HelperObjectId.TryParseReferencia(id);
            return Copiar();
            }

        #endregion

        #endregion
        }
    }
