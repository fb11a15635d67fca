/*
 * Defines the output-related configuration settings, one small class per setting, each built on
 * one of four base types from the Tipos namespace: Boleano for on/off flags, Lista for
 * collections, Texto for free text and Selecao for a chosen reference. Every class has two
 * constructors. The valued constructor passes the caller's value to the base type together with a
 * fixed Portuguese label that is hard-coded in the class. The parameterless constructor passes
 * nothing to the base and instead calls AposCriar with the new instance, so both paths must be
 * kept in each new setting added here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    /// <summary>
    /// A flag setting whose valued constructor forwards the Boolean and its label to Boleano; the
    /// same shape repeats in every Boleano class below.
    /// </summary>
    public class ImprimirStItemDanfeNfe : Boleano
    {
        public ImprimirStItemDanfeNfe(Boolean valor)
            : base(valor, "Imprimir dados de ST do item - NF-e")
        {
        }

        /// <summary>
        /// The implicit parameterless base constructor runs first, and only then is AposCriar
        /// handed the finished instance; no value or label is supplied on this path.
        /// </summary>
        public ImprimirStItemDanfeNfe()
        {
            AposCriar(this);
        }
    }

    public class ImprimirUnidadeQuantidadeTributariaItemDanfeNfe : Boleano
    {
        public ImprimirUnidadeQuantidadeTributariaItemDanfeNfe(Boolean valor)
            : base(valor, "Imprimir dados de unidade/quantidade tributária do item - NF-e")
        {
        }

        public ImprimirUnidadeQuantidadeTributariaItemDanfeNfe()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// One flag for whether consumption tickets are validated; the class itself holds no validation
    /// logic.
    /// </summary>
    public class UtilizarValidacaoTicketConsumo : Boleano
    {
        public UtilizarValidacaoTicketConsumo(Boolean valor)
            : base(valor, "Validar ticket de consumo.")
        {
        }

        public UtilizarValidacaoTicketConsumo()
        {
            AposCriar(this);
        }
    }
    
    /// <summary>
    /// A single flag covers every document type named in the label, so they cannot be switched on
    /// or off separately through this setting.
    /// </summary>
    public class ImprimirValorCreditoTicketTroca : Boleano
    {
        public ImprimirValorCreditoTicketTroca(Boolean valor)
            : base(valor, "Imprimir valor no ticket de troca (NFC-e, SAT, MF-e e Registro de venda)")
        {
        }

        public ImprimirValorCreditoTicketTroca()
        {
            AposCriar(this);
        }
    }

    public class ImprimirValoresDescritivoConcatenado : Boleano
    {
        public ImprimirValoresDescritivoConcatenado(Boolean valor)
            : base(valor, "Imprimir preço, quantidade e total no descritivo dos serviços")
        {
        }

        public ImprimirValoresDescritivoConcatenado()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Holds only the on/off choice; no limit amount is stored or checked in this class.
    /// </summary>
    public class LimitarUtilizacaoValorCashback : Boleano
    {
        public LimitarUtilizacaoValorCashback(Boolean valor)
            : base(valor, "Limitar uso do cashback em")
        {
        }

        public LimitarUtilizacaoValorCashback()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Lista takes a non-generic IEnumerable, so the element type of the visible payment kinds is
    /// not fixed or checked here and any sequence is accepted.
    /// </summary>
    public class ListaEspeciePagamentoVisivel : Lista
    {
        public ListaEspeciePagamentoVisivel(IEnumerable valor)
            : base(valor, "Espécies de pagamento visíveis no PDV")
        {
        }

        public ListaEspeciePagamentoVisivel()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Same Lista shape as the payment list; the collection of people allowed to access the XML is
    /// forwarded unchanged with its label.
    /// </summary>
    public class ListaPessoasAutorizadasAcessarXml : Lista
    {
        public ListaPessoasAutorizadasAcessarXml(IEnumerable valor)
            : base(valor, "Pessoas autorizadas a acessar o XML da NF-e")
        {
        }

        public ListaPessoasAutorizadasAcessarXml()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Texto settings take a single String and forward it unchanged with the label; nothing here
    /// checks for null or empty text.
    /// </summary>
    public class MensagemRodapePreVenda : Texto
    {
        public MensagemRodapePreVenda(String valor)
            : base(valor, "Mensagem para rodapé do impresso de Pré-venda")
        {
        }

        public MensagemRodapePreVenda()
        {
            AposCriar(this);
        }
    }
           
    /// <summary>
    /// Same Texto shape, holding the message printed on the establishment's copy.
    /// </summary>
    public class MensagemViaEstabelecimento : Texto
    {
        public MensagemViaEstabelecimento(String valor)
            : base(valor, "Mensagem para confissão da dívida na via do estabelecimento (reconhecimento de dívida)")
        {
        }

        public MensagemViaEstabelecimento()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Selecao settings take two strings, referencia then descricaoReferencia, forwarded in that
    /// order ahead of the label; both are String, so swapping them still compiles and only shows up
    /// as wrong data.
    /// </summary>
    public class ModeloEmailNotaFiscalEletronicaTransportadora : Selecao
    {
        public ModeloEmailNotaFiscalEletronicaTransportadora(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de e-mail para NF-e (Transportadora)")
        {
        }

        public ModeloEmailNotaFiscalEletronicaTransportadora()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Cancelled documents have their own template setting, separate from the normal CT-e one that
    /// follows.
    /// </summary>
    public class ModeloMensagemConhecimentoTransporteEletronicoCancelado : Selecao
    {
        public ModeloMensagemConhecimentoTransporteEletronicoCancelado(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para CT-e cancelado")
        {
        }

        public ModeloMensagemConhecimentoTransporteEletronicoCancelado()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Same Selecao shape, holding the chosen template reference for MDF-e messages.
    /// </summary>
    public class ModeloMensagemManifestoEletronicoDocumentoFiscal : Selecao
    {
        public ModeloMensagemManifestoEletronicoDocumentoFiscal(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para MDF-e")
        {
        }

        public ModeloMensagemManifestoEletronicoDocumentoFiscal()
        {
            AposCriar(this);
        }
    }

    public class ModeloMensagemConhecimentoTransporteEletronico : Selecao
    {
        public ModeloMensagemConhecimentoTransporteEletronico(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para CT-e")
        {
        }

        public ModeloMensagemConhecimentoTransporteEletronico()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// The CF-e cancellation template is kept apart from the normal CF-e template defined further
    /// down.
    /// </summary>
    public class ModeloMensagemCupomFiscalEletronicoCancelado : Selecao
    {
        public ModeloMensagemCupomFiscalEletronicoCancelado(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para CF-e cancelado")
        {
        }

        public ModeloMensagemCupomFiscalEletronicoCancelado()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// One setting serves both NF-e and NFC-e cancellations, as the label states; there is no
    /// separate NFC-e class.
    /// </summary>
    public class ModeloMensagemNotaFiscalEletronicaCancelada : Selecao
    {
        public ModeloMensagemNotaFiscalEletronicaCancelada(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para NF-e/NFC-e cancelada")
        {
        }

        public ModeloMensagemNotaFiscalEletronicaCancelada()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Same Selecao shape, used for the correction letter template.
    /// </summary>
    public class ModeloMensagemCartaCorrecao : Selecao
    {
        public ModeloMensagemCartaCorrecao(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para Carta de correção")
        {
        }

        public ModeloMensagemCartaCorrecao()
        {
            AposCriar(this);
        }
    }

    public class ModeloMensagemCupomFiscalEletronico : Selecao
    {
        public ModeloMensagemCupomFiscalEletronico(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para CF-e")
        {
        }

        public ModeloMensagemCupomFiscalEletronico()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// Normal NF-e and NFC-e messages also share this one setting, matching the cancelled variant
    /// above.
    /// </summary>
    public class ModeloMensagemNotaFiscalEletronica : Selecao
    {
        public ModeloMensagemNotaFiscalEletronica(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para NF-e/NFC-e")
        {
        }

        public ModeloMensagemNotaFiscalEletronica()
        {
            AposCriar(this);
        }
    }

    /// <summary>
    /// The last Selecao setting, following the same two-constructor pattern for the quote
    /// (Orçamento) message template.
    /// </summary>
    public class ModeloMensagemOrcamento : Selecao
    {
        public ModeloMensagemOrcamento(String referencia, String descricaoReferencia)
            : base(referencia, descricaoReferencia, "Modelo de mensagem para Orçamento")
        {
        }

        public ModeloMensagemOrcamento()
        {
            AposCriar(this);
        }
    }
}
