/*
 * Carries one optical prescription record between layers: lens, near and far readings per eye,
 * frame, lab, treatments, prescriber, person, and the DAV/OS produced from it. Every property is a
 * plain pass-through to a backing field, so no value is checked or changed on the way in or out.
 * String fields start as string.Empty and object-valued fields start as their *DtoNull
 * counterparts, so a freshly built instance yields non-null values until a caller assigns null.
 * The one computed member, NumeroDavOsGeradoToText, formats the stored DAV/OS number for display.
 */
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Application.Main.Dto.Cadastros.MateriaisAro;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Registers InformacaoOticaDtoNull with DataContract serialization, so an instance of that
    /// subclass can travel where InformacaoOticaDto is the declared type.
    /// </summary>
    [KnownType(typeof(InformacaoOticaDtoNull))]
    public class InformacaoOticaDto
    {
        #region Propriedades

        /// <summary>
        /// DescricaoLenteEsquerda and ProdutoServicoEmpresaReferenciaLenteEsquerda, with the
        /// matching Direita pair below, keep each lens's text and reference side by side. No setter
        /// checks that the two of a pair agree.
        /// </summary>
        public virtual string DescricaoLenteEsquerda
        {
            get
            {
                return descricaoLenteEsquerda;
            }
            set
            {
                descricaoLenteEsquerda = value;
            }
        }
        public virtual string ProdutoServicoEmpresaReferenciaLenteEsquerda
        {
            get
            {
                return produtoServicoEmpresaReferenciaLenteEsquerda;
            }
            set
            {
                produtoServicoEmpresaReferenciaLenteEsquerda = value;
            }
        }
        public virtual string DescricaoLenteDireita
        {
            get
            {
                return descricaoLenteDireita;
            }
            set
            {
                descricaoLenteDireita = value;
            }
        }
        public virtual string ProdutoServicoEmpresaReferenciaLenteDireita
        {
            get
            {
                return produtoServicoEmpresaReferenciaLenteDireita;
            }
            set
            {
                produtoServicoEmpresaReferenciaLenteDireita = value;
            }
        }
        /// <summary>
        /// The near (Perto) and far (Longe) readings are separate objects for each side. They start
        /// as *DtoNull instances, so reading a nested member of a new DTO does not hit a null
        /// reference unless a setter has stored null.
        /// </summary>
        public virtual InformacaoOticaPertoDto InformacaoOticaPertoEsquerdo
        {
            get
            {
                return informacaoOticaPertoEsquerdo;
            }
            set
            {
                informacaoOticaPertoEsquerdo = value;
            }
        }
        public virtual InformacaoOticaPertoDto InformacaoOticaPertoDireito
        {
            get
            {
                return informacaoOticaPertoDireito;
            }
            set
            {
                informacaoOticaPertoDireito = value;
            }
        }
        public virtual InformacaoOticaLongeDto InformacaoOticaLongeEsquerdo
        {
            get
            {
                return informacaoOticaLongeEsquerdo;
            }
            set
            {
                informacaoOticaLongeEsquerdo = value;
            }
        }
        public virtual InformacaoOticaLongeDto InformacaoOticaLongeDireito
        {
            get
            {
                return informacaoOticaLongeDireito;
            }
            set
            {
                informacaoOticaLongeDireito = value;
            }
        }
        /// <summary>
        /// Armacao holds a structured frame object, while ArmacaoDescricao and
        /// ProdutoServicoEmpresaReferenciaArmacao below hold frame text. Setting one does not
        /// update the others.
        /// </summary>
        public virtual ArmacaoOticaDto Armacao
        {
            get
            {
                return armacao;
            }
            set
            {
                armacao = value;
            }
        }
        /// <summary>
        /// Laboratorio is free text defaulting to empty; no lookup or format is enforced here.
        /// </summary>
        public virtual string Laboratorio
        {
            get
            {
                return laboratorio;
            }
            set
            {
                laboratorio = value;
            }
        }
        public virtual string ArmacaoDescricao
        {
            get
            {
                return armacaoDescricao;
            }
            set
            {
                armacaoDescricao = value;
            }
        }
        public virtual string ProdutoServicoEmpresaReferenciaArmacao
        {
            get
            {
                return produtoServicoEmpresaReferenciaArmacao;
            }
            set
            {
                produtoServicoEmpresaReferenciaArmacao = value;
            }
        }
        /// <summary>
        /// ObservacaoPerto and ObservacaoLonge are separate notes for the near and far readings.
        /// </summary>
        public virtual string ObservacaoPerto
        {
            get
            {
                return observacaoPerto;
            }
            set
            {
                observacaoPerto = value;
            }
        }
        public virtual string ObservacaoLonge
        {
            get
            {
                return observacaoLonge;
            }
            set
            {
                observacaoLonge = value;
            }
        }
        /// <summary>
        /// The Objeto* pairs for the left lens, right lens and frame each hold a description and a
        /// reference. They sit apart from the DescricaoLente* and ProdutoServicoEmpresaReferencia*
        /// values above, and nothing here ties the two sets together.
        /// </summary>
        public virtual string ObjetoLenteEsquerdaDescricao
        {
            get
            {
                return objetoLenteEsquerdaDescricao;
            }
            set
            {
                objetoLenteEsquerdaDescricao = value;
            }
        }
        public virtual string ObjetoLenteEsquerdaReferencia
        {
            get
            {
                return objetoLenteEsquerdaReferencia;
            }
            set
            {
                objetoLenteEsquerdaReferencia = value;
            }
        }
        public virtual string ObjetoLenteDireitaDescricao
        {
            get
            {
                return objetoLenteDireitaDescricao;
            }
            set
            {
                objetoLenteDireitaDescricao = value;
            }
        }
        public virtual string ObjetoLenteDireitaReferencia
        {
            get
            {
                return objetoLenteDireitaReferencia;
            }
            set
            {
                objetoLenteDireitaReferencia = value;
            }
        }
        public virtual string ObjetoArmacaoDescricao
        {
            get
            {
                return objetoArmacaoDescricao;
            }
            set
            {
                objetoArmacaoDescricao = value;
            }
        }
        public virtual string ObjetoArmacaoReferencia
        {
            get
            {
                return objetoArmacaoReferencia;
            }
            set
            {
                objetoArmacaoReferencia = value;
            }
        }
        /// <summary>
        /// TiposTratamento is one string rather than a collection, so any list of treatments has to
        /// be packed into it by the caller.
        /// </summary>
        public virtual string TiposTratamento
        {
            get
            {
                return tiposTratamento;
            }
            set
            {
                tiposTratamento = value;
            }
        }
        /// <summary>
        /// MaterialAro and FormatoAro come from other DTO namespaces and default to their *DtoNull
        /// forms, like the other object-valued properties.
        /// </summary>
        public virtual MaterialAroDto MaterialAro
        {
            get
            {
                return materialAro;
            }
            set
            {
                materialAro = value;
            }
        }
        public virtual FormatoAroDto FormatoAro
        {
            get
            {
                return formatoAro;
            }
            set
            {
                formatoAro = value;
            }
        }
        /// <summary>
        /// PrescritorReferencia, PrescritorNome and PrescritorCbo are kept as copied strings.
        /// Changing the prescriber means setting all three.
        /// </summary>
        public virtual string PrescritorReferencia
        {
            get
            {
                return prescritorReferencia;
            }
            set
            {
                prescritorReferencia = value;
            }
        }
        public virtual string PrescritorNome
        {
            get
            {
                return prescritorNome;
            }
            set
            {
                prescritorNome = value;
            }
        }
        public virtual string PrescritorCbo
        {
            get
            {
                return prescritorCbo;
            }
            set
            {
                prescritorCbo = value;
            }
        }
        /// <summary>
        /// PessoaNome and PessoaEndereco are stored text snapshots of the person, held on this DTO.
        /// </summary>
        public virtual string PessoaNome
        {
            get
            {
                return pessoaNome;
            }
            set
            {
                pessoaNome = value;
            }
        }
        public virtual string PessoaEndereco
        {
            get
            {
                return pessoaEndereco;
            }
            set
            {
                pessoaEndereco = value;
            }
        }
        /// <summary>
        /// NumeroDavOsGerado feeds NumeroDavOsGeradoToText. DavOsGeradoReferencia is kept
        /// separately.
        /// </summary>
        public virtual string NumeroDavOsGerado
        {
            get
            {
                return numeroDavOsGerado;
            }
            set
            {
                numeroDavOsGerado = value;
            }
        }
        public virtual string DavOsGeradoReferencia
        {
            get
            {
                return davOsGeradoReferencia;
            }
            set
            {
                davOsGeradoReferencia = value;
            }
        }
        /// <summary>
        /// The only auto-implemented value property, with no initializer, so it starts at 0m.
        /// </summary>
        public virtual decimal TotalDavOsGerado { get; set; }

        /// <summary>
        /// Every string backing field is initialised to string.Empty, which is why the getters
        /// return "" rather than null for an untouched instance.
        /// </summary>
        private string descricaoLenteEsquerda = string.Empty;

        private string produtoServicoEmpresaReferenciaLenteEsquerda = string.Empty;

        private string descricaoLenteDireita = string.Empty;

        private string produtoServicoEmpresaReferenciaLenteDireita = string.Empty;

        /// <summary>
        /// Each object field gets its own new *DtoNull instance per DTO, so two InformacaoOticaDto
        /// objects never share a default.
        /// </summary>
        private InformacaoOticaPertoDto informacaoOticaPertoEsquerdo = new InformacaoOticaPertoDtoNull();

        private InformacaoOticaPertoDto informacaoOticaPertoDireito = new InformacaoOticaPertoDtoNull();

        private InformacaoOticaLongeDto informacaoOticaLongeEsquerdo = new InformacaoOticaLongeDtoNull();

        private InformacaoOticaLongeDto informacaoOticaLongeDireito = new InformacaoOticaLongeDtoNull();

        private ArmacaoOticaDto armacao = new ArmacaoOticaDtoNull();

        private string laboratorio = string.Empty;

        private string armacaoDescricao = string.Empty;

        private string produtoServicoEmpresaReferenciaArmacao = string.Empty;

        private string observacaoPerto = string.Empty;

        private string observacaoLonge = string.Empty;

        private string objetoLenteEsquerdaDescricao = string.Empty;

        private string objetoLenteEsquerdaReferencia = string.Empty;

        private string objetoLenteDireitaDescricao = string.Empty;

        private string objetoLenteDireitaReferencia = string.Empty;

        private string objetoArmacaoDescricao = string.Empty;

        private string objetoArmacaoReferencia = string.Empty;

        private string tiposTratamento = string.Empty;

        private MaterialAroDto materialAro = new MaterialAroDtoNull();

        private FormatoAroDto formatoAro = new FormatoAroDtoNull();

        private string prescritorReferencia = string.Empty;

        private string prescritorNome = string.Empty;

        private string prescritorCbo = string.Empty;

        private string pessoaNome = string.Empty;

        private string pessoaEndereco = string.Empty;

        private string numeroDavOsGerado = string.Empty;

        private string davOsGeradoReferencia = string.Empty;


        /// <summary>
        /// Prefixes the number with "N° ". For example, NumeroDavOsGerado "1520" gives "N° 1520",
        /// and the empty default gives "N° ". It reads through the virtual getter, so a subclass
        /// override of NumeroDavOsGerado changes this text too.
        /// </summary>
        public string NumeroDavOsGeradoToText
        {
            get
            {
                return $"N° {NumeroDavOsGerado}";
            }
        }
        /// <summary>
        /// Both dates start at DateTime.MinValue, the same value a DateTime holds by default, until
        /// a caller assigns a real date.
        /// </summary>
        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;
        public virtual DateTime DataEntrada { get; set; } = DateTime.MinValue;




        #endregion
    }
}
