/*
 * Holds the invoice and the print settings of the portrait DANFE report as properties that only
 * this class and its subclasses can write. Outside code sets each one through its Com method,
 * which stores the argument as given and returns the same instance so the calls chain. No Com
 * method checks or transforms its argument, and each writes only its own property, so the calls
 * can come in any order. A later call for the same setting replaces the earlier value. Settings
 * left unset keep their defaults: null for the invoice, the document and the images, zero for the
 * ints and false for the flags.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;

namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato
{
    /// <summary>
    /// The invoice and the settings the portrait DANFE prints with, each set by its Com method.
    /// </summary>
    public partial class RelatorioDanfeRetrato
    {
        /// <summary>
        /// Runs InitializeComponent before any Com call can happen, so the layout exists first
        /// while every property still holds its default.
        /// </summary>
        public RelatorioDanfeRetrato()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The processed invoice the report prints; it stays null until ComNfeProc is called, and
        /// ComNfeProc(null) sets it back to null.
        /// </summary>
        public NFeProc NFeProc { get; protected set; }

        public string CpfCnpj { get; protected set; }

        /// <summary>
        /// Imagem and ImagemMarcaAgua keep the caller's array itself, because assigning an array
        /// copies only its reference, so changing the caller's bytes later changes what these hold.
        /// </summary>
        public byte[] Imagem { get; protected set; }

        public byte[] ImagemMarcaAgua { get; protected set; }

        /// <summary>
        /// Stored exactly as passed: nothing here enforces a range, so any int, negative included,
        /// is kept.
        /// </summary>
        public int TransparenciaMarcaAgua { get; protected set; }

        /// <summary>
        /// Both margins are plain ints with no unit or limit checked here, and they stay 0 unless
        /// set.
        /// </summary>
        public int MargemEsquerdaImpressoraNaoFiscalDanfeNfe { get; protected set; }

        public int MargemSuperiorImpressoraNaoFiscalDanfeNfe { get; protected set; }

        public bool ExibirAssinaturaDataRecebimentoTodasPaginas { get; protected set; }

        public bool ImprimirItemResumidoDanfeNfe { get; protected set; }

        /// <summary>
        /// Kept as given and 0 by default; RelatorioParcialDanfeRetratoDadosProdutoEServico turns a
        /// setting of the same name into the decimals of its quantity format.
        /// </summary>
        public int CasasDecimaisQuantidade { get; protected set; }

        public bool ImprimirCodigoBarrasItemDanfeNfe { get; protected set; }

        public bool ImprimirFcpItemDanfeNfe { get; protected set; }

        public bool ImprimirStItemDanfeNfe { get; protected set; }

        public bool ImprimirUnidadeQuantidadeTributariaItemDanfeNfe { get; protected set; }

        public bool ImprimirNumeroEItemPedidoCompraItemDanfeNfe { get; protected set; }

        public bool SuprimirTotaisReformaTributariaDanfeNfe { get; protected set; }

        /// <summary>
        /// Every Com method has this shape, assigning and then returning this, so new
        /// RelatorioDanfeRetrato().ComNfeProc(nfe).ComImagem(logo) yields one configured instance.
        /// </summary>
        public RelatorioDanfeRetrato ComNfeProc(NFeProc nfeProc)
        {
            NFeProc = nfeProc;
            return this;
        }

        public RelatorioDanfeRetrato ComCpfCnpj(string cpfCnpj)
        {
            CpfCnpj = cpfCnpj;
            return this;
        }

        public RelatorioDanfeRetrato ComImagem(byte[] imagem)
        {
            Imagem = imagem;
            return this;
        }

        public RelatorioDanfeRetrato ComImagemMarcaAgua(byte[] imagemMarcaAgua)
        {
            ImagemMarcaAgua = imagemMarcaAgua;
            return this;
        }

        public RelatorioDanfeRetrato ComTransparenciaMarcaAgua(int transparenciaMarcaAgua)
        {
            TransparenciaMarcaAgua = transparenciaMarcaAgua;
            return this;
        }

        public RelatorioDanfeRetrato ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(int margemEsquerda)
        {
            MargemEsquerdaImpressoraNaoFiscalDanfeNfe = margemEsquerda;
            return this;
        }

        public RelatorioDanfeRetrato ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(int margemSuperior)
        {
            MargemSuperiorImpressoraNaoFiscalDanfeNfe = margemSuperior;
            return this;
        }

        public RelatorioDanfeRetrato ComExibirAssinaturaDataRecebimentoTodasPaginase(bool exibirAssinatura)
        {
            ExibirAssinaturaDataRecebimentoTodasPaginas = exibirAssinatura;
            return this;
        }

        public RelatorioDanfeRetrato ComImprimirItemResumidoDanfeNfe(bool imprimirItemResumido)
        {
            ImprimirItemResumidoDanfeNfe = imprimirItemResumido;
            return this;
        }

        public RelatorioDanfeRetrato ComCasasDecimaisQuantidade(int casasDecimaisQuantidade)
        {
            CasasDecimaisQuantidade = casasDecimaisQuantidade;
            return this;
        }

        public RelatorioDanfeRetrato ComImprimirCodigoBarrasItemDanfeNfe(bool imprimirCodigoBarras)
        {
            ImprimirCodigoBarrasItemDanfeNfe = imprimirCodigoBarras;
            return this;
        }

        public RelatorioDanfeRetrato ComImprimirFcpItemDanfeNfe(bool imprimirFcp)
        {
            ImprimirFcpItemDanfeNfe = imprimirFcp;
            return this;
        }

        public RelatorioDanfeRetrato ComImprimirStItemDanfeNfe(bool imprimirSt)
        {
            ImprimirStItemDanfeNfe = imprimirSt;
            return this;
        }

        public RelatorioDanfeRetrato ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(bool imprimirUnidadeQuantidadeTributaria)
        {
            ImprimirUnidadeQuantidadeTributariaItemDanfeNfe = imprimirUnidadeQuantidadeTributaria;
            return this;
        }

        public RelatorioDanfeRetrato ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(bool imprimirNumeroEItemPedidoCompra)
        {
            ImprimirNumeroEItemPedidoCompraItemDanfeNfe = imprimirNumeroEItemPedidoCompra;
            return this;
        }

        /// <summary>
        /// As with the other flags, passing false after true clears the setting again.
        /// </summary>
        public RelatorioDanfeRetrato ComSuprimirTotaisReformaTributariaDanfeNfe(bool suprimirTotaisReformaTributaria)
        {
            SuprimirTotaisReformaTributariaDanfeNfe = suprimirTotaisReformaTributaria;
            return this;
        }
    }
}
