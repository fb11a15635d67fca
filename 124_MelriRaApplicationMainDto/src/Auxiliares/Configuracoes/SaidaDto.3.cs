/*
 * Holds a further set of SaidaDto settings, each a [DataMember] property whose value is a
 * BoleanoDto, SelecaoDto, TextoDto or InteiroDto object kept in its own private field, with no
 * field shared between two properties. Every getter returns its field or throws
 * InvalidOperationException when that field is null. Every setter throws ArgumentNullException on
 * null before storing anything. So no property here ever hands out or accepts null, and each field
 * must be assigned before its first read. No property reads or changes another, so they can be set
 * in any order.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public partial class SaidaDto
    {
        /// <summary>
        /// [DataMember] with no Name uses the property name as the serialized member name, so
        /// renaming ImprimirCanhotoDestacavelDavOs changes the data contract and existing payloads
        /// no longer fill it. A data-contract serializer reads this member through the getter and
        /// writes it through the setter. The null rules therefore also apply while serializing and
        /// deserializing.
        /// </summary>
        [DataMember]
        public BoleanoDto ImprimirCanhotoDestacavelDavOs
        {
            get
            {
                // The throw expression on the right of ?? runs only when gwa is null. Otherwise
                // the stored BoleanoDto is returned as is, the same object on every read until the
                // setter replaces it.
                return gwa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirCanhotoDestacavelDavOs()' is null.");
            }
            set
            {
                // The check comes before the assignment, so a rejected null leaves the earlier
                // value of gwa in place and the property stays readable after the exception.
                if (value == null)
                {
                    // "value" is the implicit setter argument. The message names the full type and
                    // property so a failure points to this exact member. It is a plain literal, so
                    // renaming the property or changing its type leaves the message stale.
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ImprimirCanhotoDestacavelDavOs()' to null.");
                }
                // Only the reference is stored. Two SaidaDto instances given the same BoleanoDto
                // object share it, and a later change made through one is seen by the other.
                gwa = value;
            }
        }
        /// <summary>
        /// SelecaoDto held in gwb. If gwb was never assigned, a read throws
        /// InvalidOperationException rather than returning null. Callers need no null check of
        /// their own, but they must assign first.
        /// </summary>
        [DataMember]
        public SelecaoDto SequenciaControleEntrega
        {
            get
            {
                // Reads and writes fail with different exception types: InvalidOperationException
                // for a missing stored value, ArgumentNullException for a null argument. A handler
                // that catches only one of them will miss the other.
                return gwb ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaControleEntrega()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaControleEntrega()' to null.");
                }
                gwb = value;
            }
        }
        /// <summary>
        /// SelecaoDto in gwc. Because the getter never returns null, a chained access such as
        /// TabelaPrecoPadrao followed by a member needs no null-conditional operator. If gwc is
        /// unset, that access fails with InvalidOperationException, not NullReferenceException.
        /// </summary>
        [DataMember]
        public SelecaoDto TabelaPrecoPadrao
        {
            get
            {
                // A copy such as target.TabelaPrecoPadrao = source.TabelaPrecoPadrao throws here
                // on the source read when source.gwc is null, so the target setter is never
                // reached and the target keeps its old value.
                return gwc ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TabelaPrecoPadrao()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TabelaPrecoPadrao()' to null.");
                }
                gwc = value;
            }
        }
        /// <summary>
        /// TextoDto stored in gwd. The guard tests only whether a TextoDto object was supplied.
        /// Whatever that object carries passes through without any check in this class.
        /// </summary>
        [DataMember]
        public TextoDto MensagemPromocionalTextoLivreLinha1
        {
            get
            {
                return gwd ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemPromocionalTextoLivreLinha1()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemPromocionalTextoLivreLinha1()' to null.");
                }
                gwd = value;
            }
        }
        /// <summary>
        /// Has its own field, gwe, and its own guard, separate from Linha1. Setting Linha1 does not
        /// fill Linha2, and reading Linha2 still throws when only Linha1 was assigned.
        /// </summary>
        [DataMember]
        public TextoDto MensagemPromocionalTextoLivreLinha2
        {
            get
            {
                return gwe ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemPromocionalTextoLivreLinha2()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemPromocionalTextoLivreLinha2()' to null.");
                }
                gwe = value;
            }
        }
        /// <summary>
        /// TextoDto in gwf. It is kept apart from ObservacaoPadraoNFSe in gwg, and nothing here
        /// links the two, so changing one leaves the other unchanged.
        /// </summary>
        [DataMember]
        public TextoDto ObservacaoPadrao
        {
            get
            {
                return gwf ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObservacaoPadrao()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObservacaoPadrao()' to null.");
                }
                gwf = value;
            }
        }
        [DataMember]
        public TextoDto ObservacaoPadraoNFSe
        {
            get
            {
                // Reading ObservacaoPadraoNFSe touches only gwg. A filled gwf does not serve as a
                // fallback when gwg is null; the read throws instead.
                return gwg ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObservacaoPadraoNFSe()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ObservacaoPadraoNFSe()' to null.");
                }
                gwg = value;
            }
        }
        /// <summary>
        /// InteiroDto in gwh. The setter checks only for null. The number it carries is not
        /// compared with NumeroMinimoSenha, so this class does not check any ordering between the
        /// two.
        /// </summary>
        [DataMember]
        public InteiroDto NumeroMaximoSenha
        {
            get
            {
                return gwh ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMaximoSenha()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMaximoSenha()' to null.");
                }
                gwh = value;
            }
        }
        /// <summary>
        /// InteiroDto in gwi. As with every InteiroDto property here, the sign, size or zero value
        /// it holds is never inspected; the guard sees only whether an object reference was given.
        /// </summary>
        [DataMember]
        public InteiroDto NumeroMinimoSenha
        {
            get
            {
                return gwi ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMinimoSenha()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMinimoSenha()' to null.");
                }
                gwi = value;
            }
        }
        /// <summary>
        /// InteiroDto in gwj. The getter returns the very instance last passed to the setter, so a
        /// caller holding that instance sees and shares any later change made to it.
        /// </summary>
        [DataMember]
        public InteiroDto NumeroMesas
        {
            get
            {
                return gwj ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMesas()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMesas()' to null.");
                }
                gwj = value;
            }
        }
        /// <summary>
        /// Stored in gwk. No check here ties it to NumeroMesas, so either value can be set without
        /// regard to the other.
        /// </summary>
        [DataMember]
        public InteiroDto NumeroMaximoMesasContasCliente
        {
            get
            {
                return gwk ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMaximoMesasContasCliente()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroMaximoMesasContasCliente()' to null.");
                }
                gwk = value;
            }
        }
        /// <summary>
        /// The flag is a BoleanoDto reference, not a bool, so "no value" is possible at all. The
        /// guards turn that absent state into an exception instead of letting it pass as false.
        /// </summary>
        [DataMember]
        public BoleanoDto EnviarEmailPdv
        {
            get
            {
                return gwl ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EnviarEmailPdv()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EnviarEmailPdv()' to null.");
                }
                gwl = value;
            }
        }
        /// <summary>
        /// Checking this flag on an instance whose gwm was never assigned raises
        /// InvalidOperationException instead of yielding a default false. Code that tests it must
        /// run after the value is filled.
        /// </summary>
        [DataMember]
        public BoleanoDto VerificarInternetNFCe
        {
            get
            {
                return gwm ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::VerificarInternetNFCe()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::VerificarInternetNFCe()' to null.");
                }
                gwm = value;
            }
        }
        /// <summary>
        /// InteiroDto in gwn. A zero or negative count inside the object is accepted; only a
        /// missing object is refused.
        /// </summary>
        [DataMember]
        public InteiroDto NumeroViasSuprimentoSangria
        {
            get
            {
                return gwn ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasSuprimentoSangria()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasSuprimentoSangria()' to null.");
                }
                gwn = value;
            }
        }
        /// <summary>
        /// Stored in gwo, separate from NumeroViasSuprimentoSangria. Each count needs its own
        /// assignment before it can be read.
        /// </summary>
        [DataMember]
        public InteiroDto NumeroViasRecibo
        {
            get
            {
                return gwo ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasRecibo()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.InteiroDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::NumeroViasRecibo()' to null.");
                }
                gwo = value;
            }
        }
        /// <summary>
        /// [DataMember] without Order makes DataContractSerializer place this member by
        /// alphabetical name order, not by its position in this source. Moving the declaration does
        /// not change the serialized order.
        /// </summary>
        [DataMember]
        public SelecaoDto CfopPadraoSaidaAjusteMercadoria
        {
            get
            {
                // Returns gwp or throws. There is no default SelecaoDto substituted when gwp is
                // null.
                return gwp ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CfopPadraoSaidaAjusteMercadoria()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::CfopPadraoSaidaAjusteMercadoria()' to null.");
                }
                gwp = value;
            }
        }
        /// <summary>
        /// SelecaoDto in gwq. A SelecaoDto is just stored and returned here; whatever it selects is
        /// not checked against any list in this class.
        /// </summary>
        [DataMember]
        public SelecaoDto OrdemServicoCampoDestaque
        {
            get
            {
                return gwq ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::OrdemServicoCampoDestaque()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::OrdemServicoCampoDestaque()' to null.");
                }
                gwq = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gwr. It is set and read independently of TransmitirNotaFiscalServico; no
        /// rule here combines the two flags.
        /// </summary>
        [DataMember]
        public BoleanoDto EmiteDocumentoFiscalConjugado
        {
            get
            {
                return gwr ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EmiteDocumentoFiscalConjugado()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EmiteDocumentoFiscalConjugado()' to null.");
                }
                gwr = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gws. Since [DataMember] leaves IsRequired at its default of false, a
        /// payload lacking this member does not call the setter, and gws keeps whatever it held
        /// before.
        /// </summary>
        [DataMember]
        public BoleanoDto TransmitirNotaFiscalServico
        {
            get
            {
                return gws ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TransmitirNotaFiscalServico()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::TransmitirNotaFiscalServico()' to null.");
                }
                gws = value;
            }
        }
        /// <summary>
        /// SelecaoDto in gwt. It is distinct from SequenciaMovimentacaoNFSe in gwz and
        /// SequenciaRpsNFSe in gwu; each of the three has its own field and guard.
        /// </summary>
        [DataMember]
        public SelecaoDto SequenciaMovimentacaoLoteNFSe
        {
            get
            {
                // DataContractSerializer does not run constructors when deserializing. A payload
                // missing this member therefore leaves gwt null, and this line throws on the first
                // read afterwards.
                return gwt ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaMovimentacaoLoteNFSe()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaMovimentacaoLoteNFSe()' to null.");
                }
                gwt = value;
            }
        }
        /// <summary>
        /// SelecaoDto in gwu. Assigning it does not touch gwt or gwz, even though the property
        /// names look related.
        /// </summary>
        [DataMember]
        public SelecaoDto SequenciaRpsNFSe
        {
            get
            {
                return gwu ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaRpsNFSe()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaRpsNFSe()' to null.");
                }
                gwu = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gwv. The long name is also the serialized member name, so it must stay
        /// exactly as written to keep matching existing data.
        /// </summary>
        [DataMember]
        public BoleanoDto AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida
        {
            get
            {
                return gwv ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida()' to null.");
                }
                gwv = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gww. The stored object is returned unchanged, so reading it twice yields
        /// the same reference.
        /// </summary>
        [DataMember]
        public BoleanoDto SolicitarVendedorOuTecnicoAoLancarItem
        {
            get
            {
                return gww ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarVendedorOuTecnicoAoLancarItem()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarVendedorOuTecnicoAoLancarItem()' to null.");
                }
                gww = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gwx. Serializing an instance whose gwx is null fails at this getter,
        /// aborting the whole object, not just this member.
        /// </summary>
        [DataMember]
        public BoleanoDto SolicitarOndeFaturarServicosDavOs
        {
            get
            {
                return gwx ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarOndeFaturarServicosDavOs()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SolicitarOndeFaturarServicosDavOs()' to null.");
                }
                gwx = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gwy. A set that throws leaves gwy as it was, so a failed update never
        /// clears the flag.
        /// </summary>
        [DataMember]
        public BoleanoDto ManterItemRemovidoDav
        {
            get
            {
                return gwy ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ManterItemRemovidoDav()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ManterItemRemovidoDav()' to null.");
                }
                gwy = value;
            }
        }
        /// <summary>
        /// SelecaoDto in gwz. Its getter message and setter message both name
        /// SequenciaMovimentacaoNFSe, which separates its failures from those of the similarly
        /// named lote and RPS members.
        /// </summary>
        [DataMember]
        public SelecaoDto SequenciaMovimentacaoNFSe
        {
            get
            {
                return gwz ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaMovimentacaoNFSe()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::SequenciaMovimentacaoNFSe()' to null.");
                }
                gwz = value;
            }
        }
        /// <summary>
        /// SelecaoDto in gxa. It is paired in name with the Cancelada member below, but each keeps
        /// its own field, gxa and gxb, with no fallback from one to the other.
        /// </summary>
        [DataMember]
        public SelecaoDto ModeloEmailNotaFiscalServicoEletronica
        {
            get
            {
                return gxa ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloEmailNotaFiscalServicoEletronica()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloEmailNotaFiscalServicoEletronica()' to null.");
                }
                gxa = value;
            }
        }
        /// <summary>
        /// SelecaoDto in gxb. When gxb is null, reading it throws even if gxa is filled.
        /// </summary>
        [DataMember]
        public SelecaoDto ModeloEmailNotaFiscalServicoEletronicaCancelada
        {
            get
            {
                return gxb ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloEmailNotaFiscalServicoEletronicaCancelada()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SelecaoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::ModeloEmailNotaFiscalServicoEletronicaCancelada()' to null.");
                }
                gxb = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gxc. It is independent of EnviarBoletoNFSe in gxd; each flag has to be
        /// given its own object.
        /// </summary>
        [DataMember]
        public BoleanoDto EnviarBoletoNFeNFCe
        {
            get
            {
                return gxc ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EnviarBoletoNFeNFCe()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EnviarBoletoNFeNFCe()' to null.");
                }
                gxc = value;
            }
        }
        /// <summary>
        /// BoleanoDto in gxd. Passing the same BoleanoDto instance to this setter and to
        /// EnviarBoletoNFeNFCe makes both properties share that one object.
        /// </summary>
        [DataMember]
        public BoleanoDto EnviarBoletoNFSe
        {
            get
            {
                return gxd ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EnviarBoletoNFSe()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.BoleanoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::EnviarBoletoNFSe()' to null.");
                }
                gxd = value;
            }
        }
        /// <summary>
        /// TextoDto in gxe. It is separate from MensagemRodapeDavOs in gxf; filling one footer text
        /// does not fill the other.
        /// </summary>
        [DataMember]
        public TextoDto MensagemRodapeDav
        {
            get
            {
                return gxe ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeDav()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeDav()' to null.");
                }
                gxe = value;
            }
        }
        /// <summary>
        /// TextoDto in gxf. The guard checks only that a TextoDto object exists, not what it holds.
        /// </summary>
        [DataMember]
        public TextoDto MensagemRodapeDavOs
        {
            get
            {
                return gxf ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeDavOs()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemRodapeDavOs()' to null.");
                }
                gxf = value;
            }
        }
        /// <summary>
        /// TextoDto in gxg. Distinct from MensagemCanhotoDav in gxh, so each must be set before it
        /// is read.
        /// </summary>
        [DataMember]
        public TextoDto MensagemCanhotoDavOs
        {
            get
            {
                return gxg ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemCanhotoDavOs()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemCanhotoDavOs()' to null.");
                }
                gxg = value;
            }
        }
        /// <summary>
        /// TextoDto in gxh, the last member of this group. Like every other property here, it
        /// throws on a null read or a null write and otherwise stores and returns the object
        /// unchanged.
        /// </summary>
        [DataMember]
        public TextoDto MensagemCanhotoDav
        {
            get
            {
                return gxh ?? throw new InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemCanhotoDav()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.TextoDto MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.SaidaDto::MensagemCanhotoDav()' to null.");
                }
                gxh = value;
            }
        }
    }
}
