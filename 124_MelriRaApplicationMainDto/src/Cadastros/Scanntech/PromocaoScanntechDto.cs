/*
 * Holds one promotion record for display and transfer: identifier, title, description, type,
 * detail, author, validity dates, a limit and two yes/no flags. It also exposes read-only text and
 * boolean views derived from those values. Reference-typed values sit behind getters that throw
 * InvalidOperationException while unset and setters that throw ArgumentNullException on null, so
 * every string, Detalhe and Autor must be assigned before anything reads them. The text views turn
 * numbers and flags into display strings, and ToText supplies the inherited display text from
 * Titulo. The three combined flags mix the inherited Ativo state with whether IdPromocao is
 * non-empty, while PromocaoScanntechDtoNull replaces the stored values with fixed defaults.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Enum.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.Scanntech
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept a PromocaoScanntechDtoNull wherever this type
    /// is declared, so the fixed-default object can travel in place of a populated promotion.
    /// </summary>
    [KnownType(typeof (PromocaoScanntechDtoNull))]
    public class PromocaoScanntechDto : EntityDto
    {
        #region Attributes

        /// <summary>
        /// No field here has an initializer, so each starts null and its property getter throws
        /// until a value is assigned; a freshly built instance cannot yet be displayed or tested
        /// with IsPromocaoApiScanntech.
        /// </summary>
        private string _idPromocao;
        private string _titulo;
        private string _descricao;
        private DetalheDto _detalheDto;
        private AutorDto _autorDto;
        private string _dataVigenciaInicialToText;
        private string _dataVigenciaFinalToText;

        #endregion

        #region Properties

        /// <summary>
        /// IsPromocaoApiScanntech keys on this value being non-empty, so assigning string.Empty
        /// makes that flag false, while null is refused outright by the setter.
        /// </summary>
        public virtual string IdPromocao
        {
            get
            {
                if (_idPromocao == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::IdPromocao()"));
                return _idPromocao;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::IdPromocao()"));
                _idPromocao = value;
            }
        }

        public virtual string Titulo
        {
            get
            {
                if (_titulo == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Titulo()"));
                return _titulo;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Titulo()"));
                _titulo = value;
            }
        }

        public virtual string Descricao
        {
            get
            {
                if (_descricao == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Descricao()"));
                return _descricao;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Descricao()"));
                _descricao = value;
            }
        }

        /// <summary>
        /// Tipo is an unguarded enum whose default is the enum's zero member; TipoToText turns it
        /// into display text.
        /// </summary>
        public virtual TipoPromocao Tipo { get; set; }

        /// <summary>
        /// Only PromocaoScanntechFormasPagamento reads into this object, through
        /// Detalhe.Condicao.FormasPagamento, and only after its other conditions pass.
        /// </summary>
        public virtual DetalheDto Detalhe
        {
            get
            {
                if (_detalheDto == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.Scanntech.DetalheDto MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Detalhe()"));
                return _detalheDto;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.Scanntech.DetalheDto MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Detalhe()"));
                _detalheDto = value;
            }
        }

        public virtual AutorDto Autor
        {
            get
            {
                if (_autorDto == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.Scanntech.AutorDto MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Autor()"));
                return _autorDto;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.Scanntech.AutorDto MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::Autor()"));
                _autorDto = value;
            }
        }

        /// <summary>
        /// Plain DateTime values; nothing in this class converts them into
        /// DataVigenciaInicialToText or DataVigenciaFinalToText, which are stored separately and
        /// can disagree with them.
        /// </summary>
        public virtual DateTime DataVigenciaInicial { get; set; }

        public virtual DateTime DataVigenciaFinal { get; set; }

        /// <summary>
        /// A Limite of 0 is shown as "Sem limite" by LimiteToText; any other value, including a
        /// negative one, is printed as a number.
        /// </summary>
        public virtual int Limite { get; set; }

        public virtual bool SomentePessoaCadastrada { get; set; }

        public virtual bool AtivadaSomenteNaLeituraDeTicket { get; set; }

        #endregion

        #region ToText

        /// <summary>
        /// True when IdPromocao has at least one character. Because the IdPromocao getter throws
        /// while unset, this property throws InvalidOperationException instead of returning false
        /// on a record whose identifier was never assigned.
        /// </summary>
        public bool IsPromocaoApiScanntech
        {
            get { return !string.IsNullOrEmpty(IdPromocao); }
        }

        /// <summary>
        /// Preformatted start-date text kept apart from DataVigenciaInicial; the caller must assign
        /// it before it is read, and the end-date text below follows the same rule.
        /// </summary>
        public string DataVigenciaInicialToText
        {
            get
            {
                if (_dataVigenciaInicialToText == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::DataVigenciaInicialToText()"));
                return _dataVigenciaInicialToText;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::DataVigenciaInicialToText()"));
                _dataVigenciaInicialToText = value;
            }
        }

        public string DataVigenciaFinalToText
        {
            get
            {
                if (_dataVigenciaFinalToText == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::DataVigenciaFinalToText()"));
                return _dataVigenciaFinalToText;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::DataVigenciaFinalToText()"));
                _dataVigenciaFinalToText = value;
            }
        }

        /// <summary>
        /// Display text for Tipo comes from HelperEnum.RetornarDescricao; a null result from that
        /// helper becomes an InvalidOperationException rather than a null string.
        /// </summary>
        public string TipoToText
        {
            get
            {
                string tipoToText = HelperEnum.RetornarDescricao(Tipo);
                if (tipoToText == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::TipoToText()"));
                return tipoToText;
            }
        }

        /// <summary>
        /// Example: Limite 12 gives "12" through the current culture's int formatting, while Limite
        /// 0 falls through to the fixed "Sem limite" text.
        /// </summary>
        public string LimiteToText
        {
            get
            {
                if (Limite != 0)
                    return Limite.ToString();

                string str = "Sem limite";
                if (str == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::LimiteToText()"));
                return str;
            }
        }

        /// <summary>
        /// Maps the flag to "Sim" when true and "Não" when false.
        /// </summary>
        public string SomentePessoaCadastradaToText
        {
            get
            {
                if (!SomentePessoaCadastrada)
                {
                    string str = "Não";
                    if (str == null)
                        throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::SomentePessoaCadastradaToText()"));
                    return str;
                }
                else
                {
                    string str = "Sim";
                    if (str == null)
                        throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::SomentePessoaCadastradaToText()"));
                    return str;
                }
            }
        }

        /// <summary>
        /// Same "Sim"/"Não" mapping as SomentePessoaCadastradaToText, applied to
        /// AtivadaSomenteNaLeituraDeTicket.
        /// </summary>
        public string AtivadaSomenteNaLeituraDeTicketToText
        {
            get
            {
                if (!AtivadaSomenteNaLeituraDeTicket)
                {
                    string str = "Não";
                    if (str == null)
                        throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::AtivadaSomenteNaLeituraDeTicketToText()"));
                    return str;
                }
                else
                {
                    string str = "Sim";
                    if (str == null)
                        throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::AtivadaSomenteNaLeituraDeTicketToText()"));
                    return str;
                }
            }
        }

        /// <summary>
        /// Overrides the inherited display text with Titulo, so it throws while Titulo is unset;
        /// the Null subclass yields an empty string here.
        /// </summary>
        public override string ToText
        {
            get
            {
                string toText = Titulo;
                if (toText == null)
                    throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.Cadastros.Scanntech.PromocaoScanntechDto::ToText()"));
                return toText;
            }
        }

        #endregion

        /// <summary>
        /// True only for an active record whose IdPromocao is empty. Ativo comes from EntityDto and
        /// is evaluated first, so an inactive record returns false without touching IdPromocao.
        /// </summary>
        public bool AtivoENaoPromocaoScanntech
        {
            get { return Ativo && !IsPromocaoApiScanntech; }
        }

        /// <summary>
        /// IsTransient() is the first condition, and &amp;&amp; short-circuits left to right, so
        /// Ativo and IdPromocao are read only for a transient record.
        /// </summary>
        public bool AtivoTransientENaoPromocaoScanntech
        {
            get { return IsTransient() && Ativo && !IsPromocaoApiScanntech; }
        }

        /// <summary>
        /// The order matters: inactive records and those with an empty IdPromocao never reach the
        /// Detalhe getter, which would throw while unset. Once reached, the result is true when the
        /// payment-method collection under Detalhe.Condicao has any element, and Any throws
        /// ArgumentNullException if that collection is null.
        /// </summary>
        public bool PromocaoScanntechFormasPagamento
        {
            get { return Ativo && IsPromocaoApiScanntech && Detalhe.Condicao.FormasPagamento.Any(); }
        }
    }
}
