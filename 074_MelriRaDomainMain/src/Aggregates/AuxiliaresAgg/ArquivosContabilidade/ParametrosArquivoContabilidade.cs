/*
 * Holds one company's parameters for generating accounting files: the company reference, a date
 * range, a settings object for each of several export formats, a positioned file code, and an
 * email body and reply address. The CollectionName attribute names its storage collection, and
 * EmpresaReferencia is indexed. The full constructor checks the company reference and dates before
 * assigning anything. The loaded company Pessoa is kept apart and set afterwards through
 * SetarEmpresa.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade
{
    [CollectionName("ParametrosArquivoContabilidade")]
    public class ParametrosArquivoContabilidade : EntityBase, IEntityEmpresa
    {
        /// <summary>
        /// Private with no public accessor, so it is reached only through ObterEmpresa and
        /// SetarEmpresa. It is not assigned by either constructor and stays null until SetarEmpresa
        /// is called.
        /// </summary>
        Pessoa empresa { get; set; }

        #region Propriedades

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual DateTime DataInicial { get; protected set; }
        public virtual DateTime DataFinal { get; protected set; }
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; protected set; }
        public virtual FortesFiscal FortesFiscal { get; protected set; }
        public virtual QuestorContabil QuestorContabil { get; protected set; }
        public virtual ArquivoCsv ArquivoCsv { get; protected set; }
        public virtual Efph Efph { get; protected set; }
        public virtual Dominio Dominio { get; protected set; }
        public virtual AlterdataContabil AlterdataContabil { get; protected set; }
        public virtual int CodigoArquivoContabilidadePosicionado { get; protected set; }
        public virtual Siescon Siescon { get; protected set; }
        public virtual string CorpoEmail { get; protected set; }
        public virtual string EmailResposta { get; protected set; }


        #endregion Propriedades

        public virtual Pessoa ObterEmpresa()
        {
            return empresa;
        }

        public virtual void SetarEmpresa(Pessoa empresa)
        {
            this.empresa = empresa;
        }

        #region Construtores

        /// <summary>
        /// Performs no checks and leaves every property at its default, unlike the validating
        /// constructor below.
        /// </summary>
        public ParametrosArquivoContabilidade()
        {
        }

        public ParametrosArquivoContabilidade(ObjectId empresaReferencia, DateTime dataInicial, DateTime dataFinal, FortesFiscal fortesFiscal, QuestorContabil questorContabil, ArquivoCsv arquivoCsv, Efph efph, Dominio dominio, AlterdataContabil alterdataContabil, int codigoArquivoContabilidadePosicionado, Siescon siescon, string emailResposta, string corpoEmail, ObjectId id = default(ObjectId))
        {
            // Id is set before the checks run. When the argument is omitted it is the default
            // ObjectId.
            this.Id = id;
            // Each message fills Messages.exception_Invalido with the property name and the class
            // name, such as DataInicial and ParametrosArquivoContabilidade.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, nameof(this.EmpresaReferencia), this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(dataInicial == DateTime.MinValue, string.Format(Messages.exception_Invalido, nameof(this.DataInicial), this.GetType().Name));
            AssertionConcern.AssertArgumentFalse(dataFinal == DateTime.MinValue, string.Format(Messages.exception_Invalido, nameof(this.DataFinal), this.GetType().Name));
            // The comparison is inclusive, so a range whose initial and final dates are the same
            // instant passes this check.
            AssertionConcern.AssertArgumentTrue(dataFinal >= dataInicial, "Data final deve ser maior que Data inicial");

            EmpresaReferencia = empresaReferencia;            
            DataInicial = dataInicial;
            DataFinal = dataFinal;
            FortesFiscal = fortesFiscal;
            QuestorContabil = questorContabil;
            ArquivoCsv = arquivoCsv;
            Efph = efph;
            Dominio = dominio;
            AlterdataContabil = alterdataContabil;
            CodigoArquivoContabilidadePosicionado = codigoArquivoContabilidadePosicionado;
            Siescon = siescon;
            EmailResposta = emailResposta;
            CorpoEmail = corpoEmail;
        }
        #endregion Construtores
    }
}
