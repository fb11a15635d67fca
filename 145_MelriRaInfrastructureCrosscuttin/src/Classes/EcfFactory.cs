/*
 * Wraps a device driver object (IEcf) that a brand factory T builds, and exposes it through
 * IEcfFactory. Either constructor creates a new T, asks it for the driver with or without a
 * ModeloEcf, and keeps the result in a readonly field for the object's whole lifetime. Nearly
 * every property forwards its reads and writes straight to that driver, so values, validation and
 * failures come from it. A few values live here instead: the consumer and its identified flag,
 * which only this class can set, the two auxiliary-file write flags, and the auxiliary file name
 * read through the file field.
 */
#region[ using ]

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;

#endregion using
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {

        #region Fields

        /// <summary>
        /// The brand factory instance, created with new T() in each constructor; the new()
        /// constraint on T is what makes that call legal.
        /// </summary>
        readonly T marcaFactory;
        /// <summary>
        /// The driver that nearly every property forwards to. Because it is readonly, it can only
        /// be assigned in a constructor and cannot be swapped for the object's lifetime.
        /// </summary>
        readonly IEcf ecf;

        /// <summary>
        /// Private read-only alias that returns the same ecf instance on every read; it holds no
        /// state of its own.
        /// </summary>
        private IEcf hZvaWNskMl => ecf;
        /// <summary>
        /// NomeArquivoAuxiliar dereferences this field, so it must be assigned before that property
        /// is read.
        /// </summary>
        IXmlFile file;
        /// <summary>
        /// Backing field for Consumidor. It is null until code in this class assigns it, because
        /// the property setter is private.
        /// </summary>
        IEcfConsumidor _consumidor;

        /// <summary>
        /// Handler delegate fields, one per notification. Like any reference field, each starts as
        /// null until a handler is stored in it.
        /// </summary>
        EventHandler operacaoCancelada;
        EventHandler semPapel;
        EventHandler comErro;
        EventHandler timeout;
        EventHandler eventoAdicional1;
        EventHandler eventoAdicional2;
        /// <summary>
        /// Some handlers carry typed payloads through their own EventArgs subclasses, while the
        /// plain EventHandler fields carry no data.
        /// </summary>
        EventHandler<EcfDocumentoAbertoEventArgs> documentoAberto;
        EventHandler<BooleanEventArgs> veroFormatoDescricaoRelatorioGerencial;
        EventHandler<EcfErroEventArgs> erroMecanico;
        EventHandler<EcfEstadoDocumentoAbertoEventArgs> estadoDocumentoAberto;
        EventHandler<BooleanEventArgs> suportaAutenticacaoEplus;
        EventHandler<BooleanEventArgs> suportaAutenticacaoCheque;
        EventHandler<BooleanEventArgs> suportaHorarioVerao;
        EventHandler<BooleanEventArgs> suportaVigiaFiscal;
        EventHandler<BooleanEventArgs> suportaRelatorioGerencial;
        EventHandler<BooleanEventArgs> suportaGaveta;
        EventHandler<BooleanEventArgs> suportaDescontoCupomFiscal;
        EventHandler<BooleanEventArgs> suportaTrocaPagamento;
        EventHandler<DataHoraEventArgs> dataHoraAtualizada;
        EventHandler aliquotaEditada;
        EventHandler eventoAdicional3;
        EventHandler<EcfDepoisAbrirJornadaFiscalEventArgs> depoisAbrirJornadaFiscal;
        EventHandler<EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs> depoisAbrirJornadaFiscalAposReducaoZ;
        EventHandler depoisFecharJornadaFiscal;
        EventHandler<EcfDepoisAbrirCupomFiscalEventArgs> depoisAbrirCupomFiscal;
        EventHandler depoisFecharCupomFiscal;
        EventHandler<EcfDepoisVenderCupomFiscalEventArgs> depoisVenderCupomFiscal;
        EventHandler depoisDescontoAcrescimoCupomFiscal;
        EventHandler<EcfDepoisLancarDescontoAcrescimoItemCupomFiscalEventArgs> depoisLancarDescontoAcrescimoItemCupomFiscal;
        EventHandler depoisFecharRelatorioGerencial;
        EventHandler<EcfDepoisTotalizarCupomFiscalEventArgs> depoisTotalizarCupomFiscal;
        EventHandler<EcfAntesEfetuarPagamentoCupomFiscalEventArgs> antesEfetuarPagamentoCupomFiscal;
        EventHandler<EcfDepoisEfetuarPagamentoCupomFiscalEventArgs> depoisEfetuarPagamentoCupomFiscal;
        EventHandler depoisFecharNaoFiscalVinculado;
        EventHandler<EcfDepoisEncerrarCupomFiscalEventArgs> depoisEncerrarCupomFiscal;
        EventHandler depoisFecharCreditoDebito;
        EventHandler<EcfDepoisCancelarCupomFiscalEventArgs> depoisCancelarCupomFiscal;
        EventHandler depoisFecharCancelamentoCupomFiscal;
        EventHandler<EcfDepoisCancelarItemCupomFiscalEventArgs> depoisCancelarItemCupomFiscal;
        EventHandler depoisFecharCancelamentoItemNaoFiscalVinculado;
        EventHandler<EcfDepoisAbrirComprovanteNaoFiscalEventArgs> depoisAbrirComprovanteNaoFiscal;
        EventHandler depoisFecharComprovanteNaoFiscal;
        EventHandler<EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs> depoisRegistrarItemComprovanteNaoFiscal;
        EventHandler depoisFecharItemComprovanteNaoFiscal;
        EventHandler<EcfDepoisTotalizarComprovanteNaoFiscalEventArgs> depoisTotalizarComprovanteNaoFiscal;
        EventHandler eventoAdicional4;
        EventHandler<EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs> depoisEfetuarPagamentoComprovanteNaoFiscal;
        EventHandler eventoAdicional5;
        EventHandler<EcfDepoisEncerrarComprovanteNaoFiscalEventArgs> depoisEncerrarComprovanteNaoFiscal;
        EventHandler eventoAdicional6;
        EventHandler<EcfDepoisCancelarComprovanteNaoFiscalEventArgs> depoisCancelarComprovanteNaoFiscal;
        EventHandler depoisFecharCancelamentoComprovanteNaoFiscal;
        EventHandler<EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs> depoisCancelarItemComprovanteNaoFiscal;
        EventHandler depoisFecharCancelamentoItemComprovanteNaoFiscal;
        EventHandler<EcfDepoisAbrirComprovanteCreditoDebitoEventArgs> depoisAbrirComprovanteCreditoDebito;
        EventHandler depoisFecharComprovanteCreditoDebito;
        EventHandler eventoAdicional7;
        EventHandler eventoAdicional8;
        /// <summary>
        /// Several notifications come in pairs, such as a typed depois... handler and a plain
        /// ...Impressa or ...Gerado handler for the same operation.
        /// </summary>
        EventHandler<DataHoraEventArgs> leituraFiscalImpressa;
        EventHandler leituraXImpressa;
        EventHandler<EcfDepoisEmitirLeituraXEventArgs> depoisEmitirLeituraX;
        EventHandler<EcfAntesEmitirReducaoZEventArgs> antesEmitirReducaoZ;
        EventHandler<EcfDepoisEmitirReducaoZEventArgs> depoisEmitirReducaoZ;
        EventHandler reducaoZImpressa;
        EventHandler<EcfDepoisEmitirLeituraMemoriaFiscalEventArgs> depoisEmitirLeituraMemoriaFiscal;
        EventHandler memoriaFiscalImpressa;
        EventHandler<EcfDepoisGerarArquivoMemoriaFiscalEventArgs> depoisGerarArquivoMemoriaFiscal;
        EventHandler arquivoMemoriaFiscalGerado;
        EventHandler<EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs> depoisGerarArquivoMemoriaFitaDetalhe;
        EventHandler arquivoFitaDetalheMemoriaFiscalGerado;
        EventHandler<EcfDepoisGerarArquivoMemoriaTotalEventArgs> depoisGerarArquivoMemoriaTotal;
        EventHandler arquivoMemoriaTotalMemoriaFiscalGerado;
        EventHandler<EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs> depoisGerarArquivoEspelhoMemoriaFitaDetalhe;
        EventHandler arquivoEspelhoFitaDetalheMemoriaFiscalGerado;
        EventHandler<EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs> depoisGerarArquivoBinarioMemoriaFiscal;
        EventHandler arquivoBinarioMemoriaFiscalGerado;
        EventHandler<EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs> depoisGerarArquivoBinarioMemoriaFitaDetalhe;
        EventHandler<EcfDepoisCarregarDadosReducaoZEventArgs> depoisCarregarDadosReducaoZ;
        EventHandler depoisAbrirPorta;
        EventHandler<EcfDepoisAbrirRelatorioGerencialEventArgs> depoisAbrirRelatorioGerencial;
        EventHandler depoisCancelarRelatorioGerencial;
        EventHandler depoisSuprimento;
        EventHandler depoisSangria;
        EventHandler<DataHoraEventArgs> depoisImprimirCabecalho;
        EventHandler eventoAdicional9;
        EventHandler<EcfDepoisEmitirSangriaEventArgs> depoisEmitirSangria;
        EventHandler eventoAdicional10;
        EventHandler<EcfDepoisEmitirSuprimentoEventArgs> depoisEmitirSuprimento;
        EventHandler depoisImprimirRodape;
        EventHandler depoisImprimirMensagemPromocional;
        EventHandler depoisImprimirCmc7;
        EventHandler eventoAdicional11;
        EventHandler eventoAdicional12;
        EventHandler eventoAdicional13;
        EventHandler eventoAdicional14;
        EventHandler eventoAdicional15;
        EventHandler eventoAdicional16;
        EventHandler eventoAdicional17;
        EventHandler eventoAdicional18;
        EventHandler eventoAdicional19;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Builds the brand's default driver, as EcfService does for Sweda, Daruma and Elgin.
        /// </summary>
        public EcfFactory()
        {
            // Runs first because the next line calls into the brand factory.
            this.marcaFactory = new T();
            // The driver comes from the brand's parameterless CriarEcf, so the model is whatever
            // that brand chooses.
            this.ecf = this.marcaFactory.CriarEcf();
            // Runs last, so marcaFactory and ecf are already assigned when it executes.
            this.Constructor();
        }

        /// <summary>
        /// Builds the brand's driver for the given model, as EcfService does for Bematech, Epson
        /// and Zpm.
        /// </summary>
        public EcfFactory(ModeloEcf modelo)
        {
            this.marcaFactory = new T();
            // The same order as the default constructor, except that the requested model is passed
            // through to the brand factory.
            this.ecf = this.marcaFactory.CriarEcf(modelo);
            this.Constructor();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Returns whatever list the driver's property returns; this getter makes no copy of its
        /// own.
        /// </summary>
        public IList<IEcfAliquota> Aliquotas { get { return ecf.Aliquotas; } }

        /// <summary>
        /// Both accessors pass straight through to the driver, so a value read back after a write
        /// is whatever the driver reports.
        /// </summary>
        public string CaminhoArquivos
        {
            get
            {
                return ecf.CaminhoArquivos;
            }
            set
            {
                ecf.CaminhoArquivos = value;
            }
        }

        /// <summary>
        /// Forwarded without any range check here; any limits on the number of decimal places are
        /// enforced only by the driver.
        /// </summary>
        public int CasasDecimaisPrecoUnitario
        {
            get
            {
                return ecf.CasasDecimaisPrecoUnitario;
            }
            set
            {
                ecf.CasasDecimaisPrecoUnitario = value;
            }
        }

        public int CasasDecimaisQuantidade
        {
            get
            {
                return ecf.CasasDecimaisQuantidade;
            }
            set
            {
                ecf.CasasDecimaisQuantidade = value;
            }
        }

        /// <summary>
        /// Only members of this class can set the consumer; outside callers can read it but not
        /// replace it.
        /// </summary>
        public IEcfConsumidor Consumidor
        {
            get
            {
                return _consumidor;
            }
            private set
            {
                _consumidor = value;
            }
        }

        /// <summary>
        /// Defaults to false and, like Consumidor, can only be changed from inside this class.
        /// </summary>
        bool consumidorIdentificado;
        public bool ConsumidorIdentificado
        {
            get
            {
                return consumidorIdentificado;
            }
            private set
            {
                consumidorIdentificado = value;
            }
        }

        /// <summary>
        /// Passes the key straight to and from the driver; nothing is stored in this wrapper.
        /// </summary>
        public string ChavePrivada
        {
            get
            {
                return ecf.ChavePrivada;
            }
            set
            {
                ecf.ChavePrivada = value;
            }
        }

        public IList<IEcfComprovanteNaoFiscal> TotalizadoresNaoFiscais { get { return ecf.TotalizadoresNaoFiscais; } }

        /// <summary>
        /// Read-only pass-through; whether the data is filled in depends on the driver, for example
        /// after it loads reduction data.
        /// </summary>
        public IEcfDadosReducaoZ DadosReducaoZ
        {
            get
            {
                return ecf.DadosReducaoZ;
            }
        }

        public DateTime DataMovimento { get { return ecf.DataMovimento; } }

        public DateTime DataHora { get { return ecf.DataHora; } }

        /// <summary>
        /// Returns the driver's value as is, with no conversion.
        /// </summary>
        public DateTime DataHoraSoftwareBasico
        {
            get
            {
                return ecf.DataHoraSoftwareBasico;
            }
        }

        public IList<IEcfEspeciePagamento> EspeciesPagamento { get { return ecf.EspeciesPagamento; } }

        public string IdAplicativo
        {
            get
            {
                return ecf.IdAplicativo;
            }
            set
            {
                ecf.IdAplicativo = value;
            }
        }

        /// <summary>
        /// Normalizes a null from the driver to an empty string, so callers never receive null from
        /// this property. Any other value is returned unchanged.
        /// </summary>
        public string LetraMf
        {
            get
            {
                return ecf.LetraMf ?? string.Empty;
            }
        }

        public MarcaEcf Marca { get { return ecf.Marca; } }


        public string Modelo { get { return ecf.Modelo; } }

        public string Md5
        {
            get
            {
                return ecf.Md5;
            }
            set
            {
                ecf.Md5 = value;
            }
        }

        public int NumeroEcf { get { return ecf.NumeroEcf; } }


        public string NumeroFabricacao { get { return ecf.NumeroFabricacao; } }

        /// <summary>
        /// Computed on every read from the auxiliary file rather than stored, so
        /// the cost and any side effects of that method apply to each access.
        /// </summary>
        public string NumeroFabricacaoArquivoAuxiliar
        {
            get
            {
                // The helper is called afresh on every read, so two reads can return different
                // results if the file changes between them.
                return ObterNumeroFabricacaoArquivoAuxiliar();
            }
        }

        public int NumeroUsuario { get { return ecf.NumeroUsuario; } }

        public bool PermiteDescontoIss { get { return ecf.PermiteDescontoIss; } }

        public IList<IEcfRelatorioGerencial> RelatoriosGerenciais { get { return ecf.RelatoriosGerenciais; } }

        /// <summary>
        /// Forwards the flag to the driver; this wrapper does not act on it itself.
        /// </summary>
        public bool SalvarDadosReducaoZ
        {
            get
            {
                return ecf.SalvarDadosReducaoZ;
            }
            set
            {
                ecf.SalvarDadosReducaoZ = value;
            }
        }

        public decimal Subtotal { get { return ecf.Subtotal; } }

        public string Tipo { get { return ecf.Tipo; } }

        public string VersaoSoftwareBasico { get { return ecf.VersaoSoftwareBasico; } }

        /// <summary>
        /// Reports the driver's own check; nothing is cached here, so each read asks the driver
        /// again.
        /// </summary>
        public bool DllsInstaladas
        {
            get
            {
                return ecf.DllsInstaladas;
            }
        }

        public string Porta
        {
            get
            {
                return ecf.Porta;
            }
            set
            {
                ecf.Porta = value;
            }
        }



        /// <summary>
        /// The counters Coo, Ccf, Gnf, Grg and Ccd are read-only pass-throughs. Each read returns
        /// the driver's current value, so they change as the device does.
        /// </summary>
        public int Coo
        {
            get
            {
                return ecf.Coo;
            }
        }

        public int Ccf
        {
            get
            {
                return ecf.Ccf;
            }
        }

        public int Gnf
        {
            get
            {
                return ecf.Gnf;
            }
        }

        public int Grg
        {
            get
            {
                return ecf.Grg;
            }
        }

        public int Ccd
        {
            get
            {
                return ecf.Ccd;
            }
        }

        /// <summary>
        /// Read-only pass-through of a decimal total. It is separate from
        /// PodeEscreverGrandeTotalArquivoAuxiliar, which only records a permission flag.
        /// </summary>
        public decimal GrandeTotal
        {
            get
            {
                return ecf.GrandeTotal;
            }
        }

        /// <summary>
        /// Forwarded without validation, so any int is accepted here, including zero and negative
        /// values; the driver decides what they mean.
        /// </summary>
        public int TimeOut
        {
            get
            {
                return ecf.TimeOut;
            }
            set
            {
                ecf.TimeOut = value;
            }
        }



        /// <summary>
        /// Reads the name from the file object rather than from the driver, and fails if file has
        /// not been assigned.
        /// </summary>
        public string NomeArquivoAuxiliar
        {
            get { return file.Arquivo; }
        }

        /// <summary>
        /// A plain flag kept in this wrapper, false by default and settable by any caller. It is
        /// not passed to the driver.
        /// </summary>
        bool podeEscreverNumeroFabricacaoArquivoAuxiliar;
        public bool PodeEscreverNumeroFabricacaoArquivoAuxiliar
        {
            get
            {
                return podeEscreverNumeroFabricacaoArquivoAuxiliar;
            }
            set
            {
                podeEscreverNumeroFabricacaoArquivoAuxiliar = value;
            }
        }

        /// <summary>
        /// Kept locally like the fabrication-number flag above, false until a caller sets it.
        /// </summary>
        bool podeEscreverGrandeTotalArquivoAuxiliar;
        public bool PodeEscreverGrandeTotalArquivoAuxiliar
        {
            get
            {
                return podeEscreverGrandeTotalArquivoAuxiliar;
            }
            set
            {
                podeEscreverGrandeTotalArquivoAuxiliar = value;
            }
        }

        /// <summary>
        /// Read-only pass-through of the driver's capability flag.
        /// </summary>
        public bool SuportaCheque
        {
            get
            {
                return ecf.SuportaCheque;
            }
        }
        #endregion Properties
    }}
