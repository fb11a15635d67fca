/*
 * Holds the data of one ManifestoEletronicoDocumentoFiscalDto record as a serializable DTO:
 * Empresa, Contratantes and Condutores, vehicle and trailer data, UFs and Municipios, cargo
 * totals, payment and toll collections, status and history. Nearly every reference-typed property
 * wraps a private backing field declared at the bottom of the class. Each field starts as a
 * Null-object instance, an empty string or an empty sequence, so a new object can be read without
 * exceptions. Getters throw InvalidOperationException if their field is null, and setters throw
 * ArgumentNullException on null. Historico, InformacoesDocumentosReferenciados and
 * CategoriaCombinacaoVeicularToText are computed from other members. Duplicar changes the instance
 * in place before it is saved again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;

using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;

using NullGuard;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// Lets DataContractSerializer accept a ManifestoEletronicoDocumentoFiscalDtoNull instance
    /// wherever this type is declared, writing it with its own type name and reading it back as
    /// that subtype.
    /// </summary>
    [KnownType(typeof(ManifestoEletronicoDocumentoFiscalDtoNull))]
    public class ManifestoEletronicoDocumentoFiscalDto : EntityVersaoDto
    {
        /// <summary>
        /// Starts as a PessoaDtoNull instance, so reading it before assignment returns that
        /// placeholder instead of throwing. Callers that need to know whether a real company was
        /// set must test for the Null subtype, because the property never returns null. The setter
        /// stores the caller's reference as given and does not copy it.
        /// </summary>
        [AllowNull]
        public virtual PessoaDto Empresa
        {
            get
            {
                return _empresa ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Empresa()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Empresa()"));
                }
                _empresa = value;
            }
        }

        /// <summary>
        /// Defaults to an empty string, not null, so code that checks whether a value was assigned
        /// should test for emptiness. Setting null throws ArgumentNullException and leaves the
        /// previous value in place, because the guard runs before the assignment.
        /// </summary>
        [AllowNull]
        public virtual string ChaveAcesso
        {
            get
            {
                return _chaveAcesso ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ChaveAcesso()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ChaveAcesso()"));
                }
                _chaveAcesso = value;
            }
        }

        /// <summary>
        /// Plain Int64 with no range check. Duplicar resets it to 0, so 0 is the value a duplicated
        /// record carries until a number is assigned.
        /// </summary>
        public virtual Int64 Numero { get; set; }

        /// <summary>
        /// Defaults to a SequenciaMovimentacaoDtoNull placeholder. It is separate from
        /// SequenciasNumeracao further down, which holds a whole sequence of
        /// SequenciaMovimentacaoDto; nothing in this class links the two.
        /// </summary>
        [AllowNull]
        public virtual SequenciaMovimentacaoDto Sequencia
        {
            get
            {
                return _sequencia ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Sequencia()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Sequencia()"));
                }
                _sequencia = value;
            }
        }

        /// <summary>
        /// Holds its value in _unidadeFederecaoInicial, spelled that way, and starts as a UFDtoNull
        /// placeholder. UFFinal below follows the same rules with its own field, so the two can be
        /// set in any order.
        /// </summary>
        [AllowNull]
        public virtual UFDto UFInicial
        {
            get
            {
                return _unidadeFederecaoInicial ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::UFInicial()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::UFInicial()"));
                }
                _unidadeFederecaoInicial = value;
            }
        }

        /// <summary>
        /// Stored in _unidadeFederecaoFinal; defaults to its own UFDtoNull instance, distinct from
        /// the one held by UFInicial.
        /// </summary>
        [AllowNull]
        public virtual UFDto UFFinal
        {
            get
            {
                return _unidadeFederecaoFinal ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::UFFinal()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::UFFinal()"));
                }
                _unidadeFederecaoFinal = value;
            }
        }

        /// <summary>
        /// Decimal with no sign or range check; it starts at 0 and Duplicar leaves it unchanged.
        /// </summary>
        public virtual Decimal ValorCarga { get; set; }

        /// <summary>
        /// Defaults to the literal "01" from its backing field rather than to an empty string, so a
        /// new object already carries a value here. Any non-null string is accepted; the setter
        /// checks nothing else.
        /// </summary>
        [AllowNull]
        public virtual String UnidadePesoBruto
        {
            get
            {
                return _unidadePesoBruto ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::UnidadePesoBruto()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::UnidadePesoBruto()"));
                }
                _unidadePesoBruto = value;
            }
        }

        /// <summary>
        /// Decimal total that is not computed from any collection in this class, so it must be kept
        /// in step with the cargo data by whoever fills the object.
        /// </summary>
        public virtual Decimal TotalPesoBruto { get; set; }

        /// <summary>
        /// Separate from Lacres further down: each has its own backing field, and Duplicar clears
        /// only Lacres, so a duplicated object keeps these entries.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<string> LacresMDFe
        {
            get
            {
                return _lacresMDFe ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::LacresMDFe()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::LacresMDFe()"));
                }
                _lacresMDFe = value;
            }
        }

        /// <summary>
        /// The field starts as Enumerable.Empty&lt;MunicipioDtoNull&gt;(), which can be stored here
        /// because IEnumerable&lt;T&gt; is covariant. The value is still an empty sequence, and any
        /// sequence of MunicipioDto, or of a subtype, can replace it.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<MunicipioDto> MunicipiosCarregamento
        {
            get
            {
                return _municipiosCarregamento ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::MunicipiosCarregamento()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::MunicipiosCarregamento()"));
                }
                _municipiosCarregamento = value;
            }
        }

        /// <summary>
        /// Defaults to 2 and TipoTransportador to 1. Both are plain ints with no range check.
        /// Duplicar keeps them, so a duplicated object keeps whatever values the source had.
        /// </summary>
        public virtual int TipoEmitente { get; set; } = 2;

        public virtual int TipoTransportador { get; set; } = 1;

        /// <summary>
        /// Starts empty. The setter stores the caller's sequence reference as given, so a deferred
        /// LINQ query assigned here is evaluated again each time the property is enumerated.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<PercursoDto> Percursos
        {
            get
            {
                return _percursos ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.PercursoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Percursos()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.PercursoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Percursos()"));
                }
                _percursos = value;
            }
        }

        /// <summary>
        /// Stored in _rnTRC; defaults to an empty string. Duplicar leaves it unchanged.
        /// </summary>
        [AllowNull]
        public virtual String Rntrc
        {
            get
            {
                return _rnTRC ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Rntrc()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Rntrc()"));
                }
                _rnTRC = value;
            }
        }

        /// <summary>
        /// Backed by _contaFrete. Duplicar replaces it with an empty sequence, so freight-account
        /// entries are not carried into a duplicate.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<ContaFreteDto> ContasFrete
        {
            get
            {
                return _contaFrete ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ContaFreteDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ContasFrete()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ContaFreteDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ContasFrete()"));
                }
                _contaFrete = value;
            }
        }

        /// <summary>
        /// Enum value with no backing-field guard. The ToText property below derives its display
        /// text from whatever value is held here.
        /// </summary>
        public virtual CategoriaCombinacaoVeicular CategoriaCombinacaoVeicular { get; set; }

        /// <summary>
        /// Read-only and not virtual. Each read passes the current enum value to
        /// HelperEnum.RetornarDescricao and returns its result, throwing InvalidOperationException
        /// if that helper returns null. Nothing is cached, so the text follows later changes to
        /// CategoriaCombinacaoVeicular.
        /// </summary>
        [AllowNull]
        public string CategoriaCombinacaoVeicularToText
        {
            get { return HelperEnum.RetornarDescricao(CategoriaCombinacaoVeicular) ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::CategoriaCombinacaoVeicularToText()")); }
        }

        /// <summary>
        /// DateTime.Now is taken once, when the object is built, in the local time zone, so two
        /// objects built at different moments get different defaults. Duplicar takes a fresh
        /// DateTime.Now for this property and for DataHoraInicioViagem.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;

        public virtual DateTime DataHoraInicioViagem { get; set; } = DateTime.Now;

        /// <summary>
        /// Enum with no initializer, so a new object holds the enum's default, the member whose
        /// value is 0 if one exists. Duplicar keeps it.
        /// </summary>
        public virtual TipoOperacao TipoOperacao { get; set; }

        /// <summary>
        /// Backed by _valePedagio. Duplicar empties it together with ContasFrete, Lacres and
        /// MunicipiosDescarregamento.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<ValePedagioDto> ValesPedagio
        {
            get
            {
                return _valePedagio ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ValePedagioDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ValesPedagio()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ValePedagioDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ValesPedagio()"));
                }
                _valePedagio = value;
            }
        }

        /// <summary>
        /// Starts empty. Duplicar keeps the entries, so a duplicate keeps the same ContratanteDto
        /// references as the source, because the sequence object itself is reused.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<ContratanteDto> Contratantes
        {
            get
            {
                return _contratantes ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ContratanteDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Contratantes()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ContratanteDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Contratantes()"));
                }
                _contratantes = value;
            }
        }

        /// <summary>
        /// Defaults to a ProprietarioVeiculoDtoNull placeholder. Like Veiculo, it is never reset by
        /// Duplicar.
        /// </summary>
        [AllowNull]
        public virtual ProprietarioVeiculoDto ProprietarioVeiculo
        {
            get
            {
                return _proprietarioVeiculo ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ProprietarioVeiculoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ProprietarioVeiculo()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ProprietarioVeiculoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ProprietarioVeiculo()"));
                }
                _proprietarioVeiculo = value;
            }
        }

        /// <summary>
        /// Its backing field _veiculo is declared first among the fields, but field order has no
        /// effect here, because each initializer stands alone and reads no other member.
        /// </summary>
        [AllowNull]
        public virtual VeiculoDto Veiculo
        {
            get
            {
                return _veiculo ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Cadastros.Pessoas.VeiculoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Veiculo()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Cadastros.Pessoas.VeiculoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Veiculo()"));
                }
                _veiculo = value;
            }
        }

        /// <summary>
        /// Starts empty. Duplicar keeps the same sequence reference, so the duplicate shares it
        /// with whatever the caller assigned.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<CondutorDto> Condutores
        {
            get
            {
                return _condutores ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.CondutorDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Condutores()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.CondutorDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Condutores()"));
                }
                _condutores = value;
            }
        }

        /// <summary>
        /// Each ReboqueDto entry is stored as given. NumeroEixosReboque further down is a separate
        /// int and is not derived from how many entries this holds.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<ReboqueDto> Reboques
        {
            get
            {
                return _reboques ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ReboqueDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Reboques()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ReboqueDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Reboques()"));
                }
                _reboques = value;
            }
        }

        /// <summary>
        /// Cleared by Duplicar, unlike LacresMDFe. A duplicate therefore starts with no entries
        /// here even when the source had some.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<string> Lacres
        {
            get
            {
                return _lacres ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Lacres()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Lacres()"));
                }
                _lacres = value;
            }
        }

        /// <summary>
        /// Holds DescarregamentoDto items, not MunicipioDto, unlike MunicipiosCarregamento.
        /// Duplicar clears it.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<DescarregamentoDto> MunicipiosDescarregamento
        {
            get
            {
                return _municipiosDescarregamento ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.DescarregamentoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::MunicipiosDescarregamento()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.DescarregamentoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::MunicipiosDescarregamento()"));
                }
                _municipiosDescarregamento = value;
            }
        }

        /// <summary>
        /// Starts empty and is kept by Duplicar.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<SeguroDto> Seguros
        {
            get
            {
                return _seguros ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.SeguroDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Seguros()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.SeguroDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Seguros()"));
                }
                _seguros = value;
            }
        }

        /// <summary>
        /// Defaults to an empty string. Setting null throws, so callers clearing the text must
        /// assign string.Empty.
        /// </summary>
        [AllowNull]
        public virtual String InformacoesAdicionais
        {
            get
            {
                return _informacoesAdicionais ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::InformacoesAdicionais()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::InformacoesAdicionais()"));
                }
                _informacoesAdicionais = value;
            }
        }

        /// <summary>
        /// Same rules as InformacoesAdicionais, with its own backing field; the two values are
        /// independent.
        /// </summary>
        [AllowNull]
        public virtual String InformacoesComplementares
        {
            get
            {
                return _informacoesComplementares ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::InformacoesComplementares()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::InformacoesComplementares()"));
                }
                _informacoesComplementares = value;
            }
        }

        /// <summary>
        /// Raw list behind InformacoesDocumentosReferenciados. That property joins these entries
        /// into one string each time it is read.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<string> DocumentosReferenciados
        {
            get
            {
                return _documentosReferenciados ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::DocumentosReferenciados()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::DocumentosReferenciados()"));
                }
                _documentosReferenciados = value;
            }
        }

        /// <summary>
        /// Starts empty. The setter takes any non-null sequence of strings and checks nothing
        /// inside it.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<string> DocumentosAutorizadosObterXml
        {
            get
            {
                return _documentosAutorizadosObterXml ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::DocumentosAutorizadosObterXml()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::DocumentosAutorizadosObterXml()"));
                }
                _documentosAutorizadosObterXml = value;
            }
        }

        /// <summary>
        /// Defaults to a plain new SituacaoMovimentacaoDto rather than a Null subtype, so the
        /// initial value has that type's default state. It is not checked against
        /// SituacoesDisponiveis.
        /// </summary>
        [AllowNull]
        public virtual SituacaoMovimentacaoDto Situacao
        {
            get
            {
                return _situacao ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Situacao()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Situacao()"));
                }
                _situacao = value;
            }
        }

        /// <summary>
        /// Backed by _situacoes. It has no link to Situacao in this class; any pairing between the
        /// two is up to the caller.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis
        {
            get
            {
                return _situacoes ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::SituacoesDisponiveis()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::SituacoesDisponiveis()"));
                }
                _situacoes = value;
            }
        }

        /// <summary>
        /// Initialised with an empty List&lt;HistoricoDto&gt; rather than Enumerable.Empty.
        /// Historico below reads the last element of this sequence, so the order of the assigned
        /// sequence decides which entry it returns.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<HistoricoDto> Historicos
        {
            get
            {
                return _historicos ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Historicos()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Historicos()"));
                }
                _historicos = value;
            }
        }

        /// <summary>
        /// Returns Historicos.LastOrDefault(), the final element in enumeration order. On an empty
        /// sequence, including a new object's default list, LastOrDefault gives null and the getter
        /// throws InvalidOperationException. At least one entry must be present before this is
        /// read.
        /// </summary>
        [AllowNull]
        public virtual HistoricoDto Historico
        {
            get
            {
                return Historicos.LastOrDefault() ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Historico()")); }
        }

        /// <summary>
        /// Builds the string afresh on every read by appending each referenced document followed by
        /// "; ". For example, ["A", "B"] gives "A; B; " with a trailing separator, and an empty
        /// sequence gives string.Empty from the seed.
        /// </summary>
        [AllowNull]
        public virtual string InformacoesDocumentosReferenciados
        {
            get { return DocumentosReferenciados.Aggregate(string.Empty, (current, referenciado) => current + string.Format("{0}; ", referenciado)) ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::InformacoesDocumentosReferenciados()")); }
        }

        /// <summary>
        /// Defaults to 30 days after the moment of construction, local time. Duplicar does not
        /// reset it, so a duplicate keeps the source's end date even though its start dates are
        /// refreshed.
        /// </summary>
        public virtual DateTime DataFimViagem { get; set; } = DateTime.Now.AddDays(30);

        /// <summary>
        /// Defaults to a ProdutoPredominanteDtoNull placeholder; assigning null throws
        /// ArgumentNullException.
        /// </summary>
        [AllowNull]
        public virtual ProdutoPredominanteDto ProdutoPredominante
        {
            get
            {
                return _produtoPredominante ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ProdutoPredominanteDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ProdutoPredominante()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ProdutoPredominanteDto MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::ProdutoPredominante()"));
                }
                _produtoPredominante = value;
            }
        }

        /// <summary>
        /// Collection of PagamentoMdfeDto entries. Duplicar keeps it, so payment entries carry over
        /// to a duplicate.
        /// </summary>
        [AllowNull]
        public virtual IEnumerable<PagamentoMdfeDto> Pagamentos
        {
            get
            {
                return _pagamentos ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.PagamentoMdfeDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Pagamentos()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.PagamentoMdfeDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::Pagamentos()"));
                }
                _pagamentos = value;
            }
        }
        /// <summary>
        /// Unlike its neighbours it is neither virtual nor marked [AllowNull], but its getter and
        /// setter still reject null in the same way. It holds a list of SequenciaMovimentacaoDto
        /// separate from the single Sequencia property.
        /// </summary>
        public IEnumerable<SequenciaMovimentacaoDto> SequenciasNumeracao
        {
            get
            {
                return _movimentacoesSequenciais ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::SequenciasNumeracao()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto> MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::SequenciasNumeracao()"));
                }
                _movimentacoesSequenciais = value;
            }
        }

        /// <summary>
        /// Defaults to an empty string; any non-null text is accepted as given.
        /// </summary>
        [AllowNull]
        public virtual String DestinatarioDocumento
        {
            get
            {
                return _destinatarioDocumento ?? throw new InvalidOperationException(string.Format("[NullGuard] Return value of property '{0}' is null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::DestinatarioDocumento()"));
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", string.Format("[NullGuard] Cannot set the value of property '{0}' to null.", "System.String MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal.ManifestoEletronicoDocumentoFiscalDto::DestinatarioDocumento()"));
                }
                _destinatarioDocumento = value;
            }
        }

        /// <summary>
        /// Counts and flags with no backing guard. Ints default to 0 and bools to false, no range
        /// check is applied, so negative counts are stored as given, and Duplicar keeps all six
        /// values.
        /// </summary>
        public virtual Int32 NumeroEixosVeiculoTracao { get; set; }
        public virtual Int32 NumeroEixosReboque { get; set; }
        public virtual Int32 DistanciaPercorridaKm { get; set; }
        public virtual Boolean IndicadorOperacaoTransporteAltoDesempenho { get; set; }
        public virtual Boolean RetornoVazio { get; set; }
        public virtual Boolean ComposicaoVeicular { get; set; }
        /// <summary>
        /// Changes this instance in place and returns nothing. Callers wanting to keep the source
        /// unchanged must copy it first. Only identity, number, the two start dates and four
        /// collections change. Everything else, including ChaveAcesso, Sequencia, Situacao,
        /// Historicos, LacresMDFe and DataFimViagem, stays as it was.
        /// </summary>
        public void Duplicar()
        {
            // Id is inherited from EntityVersaoDto. Setting it to an empty string marks the object
            // as not yet identified, so saving it is expected to create a new record rather than
            // replace the source.
            Id = string.Empty;
            // Resets the number to 0 so the duplicate does not keep the source's Numero.
            Numero = 0;
            // Both start timestamps take the current local time again. Each calls DateTime.Now
            // separately, so the two values can differ by a few ticks.
            DataHoraEmissao = DateTime.Now;
            DataHoraInicioViagem = DateTime.Now;
            // Each assignment goes through the property setter with a non-null empty sequence, so
            // the null guards never fire here, and the four collections can be cleared in any
            // order.
            ContasFrete = Enumerable.Empty<ContaFreteDto>();
            ValesPedagio = Enumerable.Empty<ValePedagioDto>();
            Lacres = Enumerable.Empty<string>();
            MunicipiosDescarregamento = Enumerable.Empty<DescarregamentoDto>();
        }
        /// <summary>
        /// Backing fields follow. Each is initialised to a placeholder, empty string or empty
        /// sequence, which is what lets every guarded getter succeed on a new instance.
        /// </summary>
        [AllowNull]
        private VeiculoDto _veiculo = new VeiculoDtoNull();

        /// <summary>
        /// PessoaDtoNull instance returned by Empresa until a real company is assigned.
        /// </summary>
        [AllowNull]
        private PessoaDto _empresa = new PessoaDtoNull();
        /// <summary>
        /// Empty-string default for ChaveAcesso; kept by Duplicar.
        /// </summary>
        [AllowNull]
        private string _chaveAcesso = string.Empty;
        [AllowNull]
        private ProprietarioVeiculoDto _proprietarioVeiculo = new ProprietarioVeiculoDtoNull();
        [AllowNull]
        private SequenciaMovimentacaoDto _sequencia = new SequenciaMovimentacaoDtoNull();
        [AllowNull]
        private UFDto _unidadeFederecaoInicial = new UFDtoNull();
        [AllowNull]
        private UFDto _unidadeFederecaoFinal = new UFDtoNull();
        /// <summary>
        /// Source of the "01" default exposed by UnidadePesoBruto.
        /// </summary>
        [AllowNull]
        private string _unidadePesoBruto = "01";
        /// <summary>
        /// Shared empty sequence from Enumerable.Empty, which cannot be added to through this
        /// reference; assign a new sequence to change the contents.
        /// </summary>
        [AllowNull]
        private IEnumerable<string> _lacresMDFe = Enumerable.Empty<string>();
        /// <summary>
        /// Declared as IEnumerable&lt;MunicipioDto&gt; but started with an empty sequence of the
        /// MunicipioDtoNull subtype, allowed by covariance; it still yields no items.
        /// </summary>
        [AllowNull]
        private IEnumerable<MunicipioDto> _municipiosCarregamento = Enumerable.Empty<MunicipioDtoNull>();
        [AllowNull]
        private IEnumerable<PercursoDto> _percursos = Enumerable.Empty<PercursoDto>();
        [AllowNull]
        private string _rnTRC = string.Empty;
        [AllowNull]
        private IEnumerable<ContaFreteDto> _contaFrete = Enumerable.Empty<ContaFreteDto>();
        [AllowNull]
        private IEnumerable<ValePedagioDto> _valePedagio = Enumerable.Empty<ValePedagioDto>();
        [AllowNull]
        private IEnumerable<ContratanteDto> _contratantes = Enumerable.Empty<ContratanteDto>();
        [AllowNull]
        private IEnumerable<CondutorDto> _condutores = Enumerable.Empty<CondutorDto>();
        [AllowNull]
        private IEnumerable<ReboqueDto> _reboques = Enumerable.Empty<ReboqueDto>();
        [AllowNull]
        private IEnumerable<string> _lacres = Enumerable.Empty<string>();
        [AllowNull]
        private IEnumerable<DescarregamentoDto> _municipiosDescarregamento = Enumerable.Empty<DescarregamentoDto>();
        [AllowNull]
        private IEnumerable<SeguroDto> _seguros = Enumerable.Empty<SeguroDto>();
        [AllowNull]
        private string _informacoesAdicionais = string.Empty;
        [AllowNull]
        private string _informacoesComplementares = string.Empty;
        [AllowNull]
        private IEnumerable<string> _documentosReferenciados = Enumerable.Empty<string>();
        [AllowNull]
        private IEnumerable<string> _documentosAutorizadosObterXml = Enumerable.Empty<string>();
        /// <summary>
        /// Concrete SituacaoMovimentacaoDto instance, not a Null subtype as used for most other
        /// single-object fields here.
        /// </summary>
        [AllowNull]
        private SituacaoMovimentacaoDto _situacao = new SituacaoMovimentacaoDto();
        [AllowNull]
        private IEnumerable<SituacaoMovimentacaoDto> _situacoes = Enumerable.Empty<SituacaoMovimentacaoDto>();
        /// <summary>
        /// A List rather than Enumerable.Empty, so the default value is a separate mutable list for
        /// each instance; Historico throws until it holds at least one entry.
        /// </summary>
        [AllowNull]
        private IEnumerable<HistoricoDto> _historicos = new List<HistoricoDto>();
        [AllowNull]
        private ProdutoPredominanteDto _produtoPredominante = new ProdutoPredominanteDtoNull();
        [AllowNull]
        private IEnumerable<PagamentoMdfeDto> _pagamentos = Enumerable.Empty<PagamentoMdfeDto>();
        /// <summary>
        /// Backing field of SequenciasNumeracao; its name differs from the property's, so search by
        /// the property when tracing its use.
        /// </summary>
        [AllowNull]
        private IEnumerable<SequenciaMovimentacaoDto> _movimentacoesSequenciais = Enumerable.Empty<SequenciaMovimentacaoDto>();
        [AllowNull]
        private string _destinatarioDocumento = string.Empty;
    }
}
