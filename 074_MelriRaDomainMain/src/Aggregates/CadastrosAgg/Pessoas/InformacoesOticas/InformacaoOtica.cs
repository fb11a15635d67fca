/*
 * Holds one optical record as a domain entity: issue and entry dates, near and far data for each
 * eye, lens and frame descriptions with their references, treatments, rim material and shape, a
 * prescriber reference and the generated DavOs number and reference. The full constructor requires
 * the four per-eye near/far objects to be non-null and copies every other argument unchanged. All
 * properties have protected setters, so outside code can set values only through a constructor.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas
{
    /// <summary>
    /// Derives from Entity, so any identity handling comes from that base; this class adds only
    /// data and the four null checks.
    /// </summary>
    public class InformacaoOtica : Entity
    {
        /// <summary>
        /// No rule relates the two dates; an entry date earlier than the issue date is accepted as
        /// given.
        /// </summary>
        public virtual DateTime DataEmissao { get; protected set; }
        public virtual DateTime DataEntrada { get; protected set; }
        #region Lente

        public virtual string DescricaoLenteEsquerda { get; protected set; }
        public virtual string ProdutoServicoEmpresaReferenciaLenteEsquerda { get; protected set; }

        public virtual string DescricaoLenteDireita { get; protected set; }
        public virtual string ProdutoServicoEmpresaReferenciaLenteDireita { get; protected set; }

        /// <summary>
        /// The four near/far properties are the only members the full constructor refuses to leave
        /// null.
        /// </summary>
        public virtual InformacaoOticaPerto PertoEsquerdo { get; protected set; }

        public virtual InformacaoOticaPerto PertoDireito { get; protected set; }

        public virtual InformacaoOticaLonge LongeEsquerdo { get; protected set; }

        public virtual InformacaoOticaLonge LongeDireito { get; protected set; }

        #endregion
        #region Armacao
        /// <summary>
        /// Frame fields are not validated, so ArmacaoOtica and the strings may be null.
        /// </summary>
        public virtual ArmacaoOtica ArmacaoOtica { get; protected set; }
        public virtual string Laboratorio { get; protected set; }
        public virtual string ArmacaoDescricao { get; protected set; }
        public virtual string ProdutoServicoEmpresaReferenciaArmacao { get; protected set; }

        #endregion
        public virtual string ObservacaoPerto { get; protected set; }
        public virtual string ObservacaoLonge { get; protected set; }

        /// <summary>
        /// The Objeto* description/reference pairs are stored separately from DescricaoLente* and
        /// ProdutoServicoEmpresaReferencia*; no code here keeps the two sets in agreement.
        /// </summary>
        public virtual string ObjetoLenteEsquerdaDescricao { get; protected set; }
        public virtual string ObjetoLenteEsquerdaReferencia { get; protected set; }

        public virtual string ObjetoLenteDireitaDescricao { get; protected set; }
        public virtual string ObjetoLenteDireitaReferencia { get; protected set; }

        public virtual string ObjetoArmacaoDescricao { get; protected set; }
        public virtual string ObjetoArmacaoReferencia { get; protected set; }

        /// <summary>
        /// Every treatment is held in one string, and its format is not checked here.
        /// </summary>
        public virtual String TiposTratamento { get; protected set; }
        public virtual MateriaisAro.MaterialAro MaterialAro { get; protected set; }
        public virtual FormatosAro.FormatoAro FormatoAro { get; protected set; }
        /// <summary>
        /// ObjectId is a value type, so these references can never be null, and the constructor
        /// does not check them either.
        /// </summary>
        public virtual ObjectId PrescritorReferencia { get; protected set; }

        public virtual String NumeroDavOsGerado { get; protected set; }
        public virtual ObjectId DavOsGeradoReferencia { get; protected set; }
        
        /// <summary>
        /// Leaves every property at its default, so the four near/far objects are null and neither
        /// null check runs.
        /// </summary>
        public InformacaoOtica() { }

        /// <summary>
        /// The eye arguments come as the left pair, then the right pair (pertoEsquerdo,
        /// longeEsquerdo, pertoDireito, longeDireito), not in property declaration order; swapping
        /// them compiles because the types match only within each near or far pair.
        /// </summary>
        public InformacaoOtica(DateTime dataEmissao, DateTime dataEntrada,
            InformacaoOticaPerto pertoEsquerdo, InformacaoOticaLonge longeEsquerdo, 
            InformacaoOticaPerto pertoDireito, InformacaoOticaLonge longeDireito,
            ArmacaoOtica armacaoOtica, String laboratorio, String armacaoDescricao, 
            String produtoServicoEmpresaReferenciaArmacao, 
            string observacaoPerto, string observacaoLonge,
            String descricaoLenteEsquerda, String produtoServicoEmpresaReferenciaLenteEsquerda,
            String descricaoLenteDireita, String produtoServicoEmpresaReferenciaLenteDireita,
            String objetoLenteEsquerdaDescricao, string objetoLenteEsquerdaReferencia,
            String objetoLenteDireitaDescricao, string objetoLenteDireitaReferencia,
            String objetoArmacaoDescricao, string objetoArmacaoReferencia,
            String tiposTratamento, MateriaisAro.MaterialAro materialAro, FormatosAro.FormatoAro formatoAro,
            ObjectId prescritorReferencia, String numeroDavOsGerado, ObjectId davOsGeradoReferencia)
        {
            // All four checks run before any property is assigned. The message is built from the
            // parameter name and the runtime type name, so a subclass instance reports the
            // subclass name.
            AssertionConcern.AssertArgumentNotNull(pertoEsquerdo, string.Format(Messages.exception_NaoPodeSerNulo, "pertoEsquerdo", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pertoDireito, string.Format(Messages.exception_NaoPodeSerNulo, "pertoDireito", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(longeEsquerdo, string.Format(Messages.exception_NaoPodeSerNulo, "longeEsquerdo", this.GetType().Name));
            AssertionConcern.AssertArgumentNotNull(longeDireito, string.Format(Messages.exception_NaoPodeSerNulo, "longeDireito", this.GetType().Name));

            // Every remaining argument, including null strings and null ArmacaoOtica, is stored as
            // passed with no trimming, copying or range check.
            DataEmissao = dataEmissao;
            DataEntrada = dataEntrada;
            PertoEsquerdo = pertoEsquerdo;
            LongeEsquerdo = longeEsquerdo;
            PertoDireito = pertoDireito;
            LongeDireito = longeDireito;
            ArmacaoOtica = armacaoOtica;
            Laboratorio = laboratorio;
            ArmacaoDescricao = armacaoDescricao;
            ProdutoServicoEmpresaReferenciaArmacao = produtoServicoEmpresaReferenciaArmacao;
            
            ObservacaoPerto = observacaoPerto;
            ObservacaoLonge = observacaoLonge;
            
            DescricaoLenteEsquerda = descricaoLenteEsquerda;
            ProdutoServicoEmpresaReferenciaLenteEsquerda = produtoServicoEmpresaReferenciaLenteEsquerda;

            DescricaoLenteDireita = descricaoLenteDireita;
            ProdutoServicoEmpresaReferenciaLenteDireita = produtoServicoEmpresaReferenciaLenteDireita;

            ObjetoLenteEsquerdaDescricao = objetoLenteEsquerdaDescricao;
            ObjetoLenteEsquerdaReferencia = objetoLenteEsquerdaReferencia;
            
            ObjetoLenteDireitaDescricao = objetoLenteDireitaDescricao;
            ObjetoLenteDireitaReferencia = objetoLenteDireitaReferencia;

            ObjetoArmacaoDescricao = objetoArmacaoDescricao;
            ObjetoArmacaoReferencia = objetoArmacaoReferencia;

            TiposTratamento = tiposTratamento;
            MaterialAro = materialAro;
            FormatoAro = formatoAro;
            PrescritorReferencia = prescritorReferencia;

            // The DavOs number and its ObjectId reference are stored independently, and nothing
            // checks that they point to the same record.
            NumeroDavOsGerado = numeroDavOsGerado;
            DavOsGeradoReferencia = davOsGeradoReferencia;
        }
    }
}
