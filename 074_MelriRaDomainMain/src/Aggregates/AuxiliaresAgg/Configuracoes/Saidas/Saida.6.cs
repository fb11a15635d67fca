using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entregas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais.MdfeValoresPadrao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Pagers;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EspeciePagamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public partial class Saida: GrupoConfiguracao
    {
        /// <summary>
        /// Each setting below has a public getter and a protected setter, so code outside this
        /// class and its subclasses can read a setting but not replace it. The members are virtual,
        /// so a subclass may override them. The accessors read and write backing fields declared
        /// elsewhere in this partial class.
        /// </summary>
        public virtual UtilizarPagamentoNaPreVenda UtilizarPagamentoNaPreVenda { get { return qB8IYIJnSsy; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { qB8IYIJnSsy = value; } }
        public virtual TipoTomadorPadraoCte TipoTomadorPadraoCte { get { return Ol0IYVyhT1Q; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { Ol0IYVyhT1Q = value; } }
        public virtual ImprimirCodigoBarrasItemDanfeNfe ImprimirCodigoBarrasItemDanfeNfe { get { return J5vIYQuZyeq; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { J5vIYQuZyeq = value; } }
        public virtual ImprimirStItemDanfeNfe ImprimirStItemDanfeNfe { get { return N5dIYncAyQ4; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { N5dIYncAyQ4 = value; } }
        public virtual ImprimirFcpItemDanfeNfe ImprimirFcpItemDanfeNfe { get { return fWeIYs4g89A; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { fWeIYs4g89A = value; } }
        public virtual ImprimirUnidadeQuantidadeTributariaItemDanfeNfe ImprimirUnidadeQuantidadeTributariaItemDanfeNfe { get { return LCVIYA7vJKN; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { LCVIYA7vJKN = value; } }
        public virtual ImprimirNumeroEItemPedidoCompraItemDanfeNfe ImprimirNumeroEItemPedidoCompraItemDanfeNfe { get { return u2gIYDSZggj; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { u2gIYDSZggj = value; } }
        /// <summary>
        /// The four DAV and DAV/OS settings (grouped item description on invoicing, installments on
        /// printouts, and the kept removed item) are listed together with the DANFE item-printing
        /// options. A new setting added to this class also has to be added to the refresh in
        /// AtualizarNumerosSequenciasMovimentacao, or its reference description will never be
        /// refreshed.
        /// </summary>
        public virtual DescricaoItemAgrupadoAoFaturarDavOs DescricaoItemAgrupadoAoFaturarDavOs { get { return cHUIYjDStNX; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { cHUIYjDStNX = value; } }
        public virtual ImprimirValoresDescritivoConcatenado ImprimirValoresDescritivoConcatenado { get { return UhlIYHh1K0c; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { UhlIYHh1K0c = value; } }
        public virtual QuantidadePaineisSenha QuantidadePaineisSenha { get { return a9qIYwWJT5G; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { a9qIYwWJT5G = value; } }
        public virtual RegistrosPorPaginaOrdemServico RegistrosPorPaginaOrdemServico { get { return x4bIYLF69qA; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { x4bIYLF69qA = value; } }
        /// <summary>
        /// The three consumption-ticket settings (validation switch, days of validity, final hour)
        /// are separate properties, so each one is refreshed on its own by
        /// AtualizarNumerosSequenciasMovimentacao.
        /// </summary>
        public virtual UtilizarValidacaoTicketConsumo UtilizarValidacaoTicketConsumo { get { return EZEIYXyuW4O; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { EZEIYXyuW4O = value; } }
        public virtual DiasValidadeTicketConsumo DiasValidadeTicketConsumo { get { return ARXIYaxlZlq; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { ARXIYaxlZlq = value; } }
        /// <summary>
        /// The type name is fully qualified because HoraFinalValidadeTicketConsumo is taken from
        /// the Gerais configuration namespace, while the neighbouring settings use short names.
        /// </summary>
        public virtual MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais.HoraFinalValidadeTicketConsumo HoraFinalValidadeTicketConsumo { get { return qYGIYRpj92K; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { qYGIYRpj92K = value; } }
        public virtual ManterItemRemovidoDav ManterItemRemovidoDav { get { return eEGIY9VWj8w; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { eEGIY9VWj8w = value; } }
        public virtual MostrarSomenteLotesValidos MostrarSomenteLotesValidos { get { return AsPIYUdUIOy; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { AsPIYUdUIOy = value; } }
        public virtual ModeloMensagemPreVenda ModeloMensagemPreVenda { get { return rG8IYETFq1L; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { rG8IYETFq1L = value; } }
        public virtual ImprimirLocalizacao ImprimirLocalizacao { get { return pZ0IYF5K2sg; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { pZ0IYF5K2sg = value; } }
        public virtual OrdenarLocalizacao OrdenarLocalizacao { get { return DYPIYToSmex; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { DYPIYToSmex = value; } }
        public virtual ImprimirNcm ImprimirNcm { get { return E6uIY0XxmwG; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { E6uIY0XxmwG = value; } }
        public virtual SolicitarEmissaoNfePessoaJuridica SolicitarEmissaoNfePessoaJuridica { get { return n8KIYk8tCjk; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { n8KIYk8tCjk = value; } }
        public virtual ProdutoServicoConsumacaoMinima ProdutoServicoConsumacaoMinima { get { return LxrIYMHKTlT; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { LxrIYMHKTlT = value; } }
        /// <summary>
        /// The free-delivery switch and its minimum value are stored as two independent settings.
        /// The code here does not require one when the other is set.
        /// </summary>
        public virtual DeliveryEntregaGratis DeliveryEntregaGratis { get { return RblIYbwqlKG; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { RblIYbwqlKG = value; } }
        public virtual ValorMinimoDeliveryEntregaGratis ValorMinimoDeliveryEntregaGratis { get { return metIYG6f5Rs; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { metIYG6f5Rs = value; } }
        public virtual ImprimirPreVendaEmFolhaA4 ImprimirPreVendaEmFolhaA4 { get { return W5xIYopCZ29; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { W5xIYopCZ29 = value; } }
        public virtual OrientacaoDanfeNfePdv OrientacaoDanfeNfePdv { get { return cuHIYfrR7xw; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { cuHIYfrR7xw = value; } }
        public virtual CouvertArtistico CouvertArtistico { get { return GLTIYNyEo10; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { GLTIYNyEo10 = value; } }
        public virtual ImprimirParcelamentoDavDavOs ImprimirParcelamentoDavDavOs { get { return lyXIY586mT9; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { lyXIY586mT9 = value; } }
        public virtual ImprimirMarca ImprimirMarca { get { return wBnIYKXmMe9; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { wBnIYKXmMe9 = value; } }
        /// <summary>
        /// The two mobile defaults use the generic types ModalidadeFretePadrao and
        /// TransportadoraPadrao, but the property names carry the Mobile suffix. Code that looks
        /// them up by property name must use the suffixed names.
        /// </summary>
        public virtual ModalidadeFretePadrao ModalidadeFretePadraoMobile { get { return E9QIYmjFMLC; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { E9QIYmjFMLC = value; } }
        public virtual TransportadoraPadrao TransportadoraPadraoMobile { get { return D8cIY7qRPgr; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { D8cIY7qRPgr = value; } }
        public virtual MostrarSomenteItensComQuantidadeSaldoPositiva MostrarSomenteItensComQuantidadeSaldoPositiva { get { return ALqIYCZnSFM; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { ALqIYCZnSFM = value; } }
        public virtual ImprimirPreferencialmenteNomeFantasia ImprimirPreferencialmenteNomeFantasia { get { return XlTIYxVUx8i; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { XlTIYxVUx8i = value; } }
        public virtual ModeloEmailNotaFiscalEletronicaTransportadora ModeloEmailNotaFiscalEletronicaTransportadora { get { return MaWIYphLswW; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { MaWIYphLswW = value; } }
        public virtual ExibirTotalBrutoNosImpressos ExibirTotalBrutoNosImpressos { get { return iZRIYW6LgbZ; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { iZRIYW6LgbZ = value; } }
        public virtual SolicitarCompartilhamentoWhatsApp SolicitarCompartilhamentoWhatsApp { get { return CDnIYJl33h9; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { CDnIYJl33h9 = value; } }
        public virtual UtilizarFuncionalidadeSegmentacaoItensOrcamento UtilizarFuncionalidadeSegmentacaoItensOrcamento { get { return MQ6IY6vCC7T; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]protected set { MQ6IY6vCC7T = value; } }
        /// <summary>
        /// This forwards to the pre-sale payment setting. The visible payment-kind list lives on
        /// UtilizarPagamentoNaPreVenda, not on Saida itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AtualizarListaEspeciePagamentoVisivel(ListaEspeciePagamentoVisivel listaEspeciePagamentoVisivel)
        {
            // UtilizarPagamentoNaPreVenda is dereferenced without a null check, so it must already
            // be populated when this is called. If it is not, a NullReferenceException is thrown.
            this.UtilizarPagamentoNaPreVenda.AtualizarListaEspeciePagamentoVisivel(listaEspeciePagamentoVisivel);
        }
        /// <summary>
        /// This refreshes the reference description of every setting in the group, using the
        /// repository's GetById as the lookup. The calls are independent of one another, so their
        /// order does not matter. They stop at the first exception, which leaves the earlier
        /// settings refreshed and the later ones not.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AtualizarNumerosSequenciasMovimentacao(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
        {
            // Each call passes the GetById method group as a delegate, so a new delegate is
            // created on every line and the lookups run inside each setting. A null repository
            // throws here, before any setting has been touched.
            this.UtilizarPagamentoNaPreVenda.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.TipoTomadorPadraoCte.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirCodigoBarrasItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirStItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirFcpItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.DescricaoItemAgrupadoAoFaturarDavOs.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirValoresDescritivoConcatenado.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.QuantidadePaineisSenha.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.RegistrosPorPaginaOrdemServico.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.UtilizarValidacaoTicketConsumo.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.DiasValidadeTicketConsumo.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.HoraFinalValidadeTicketConsumo.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ManterItemRemovidoDav.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.MostrarSomenteLotesValidos.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ModeloMensagemPreVenda.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirLocalizacao.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.OrdenarLocalizacao.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirNcm.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.SolicitarEmissaoNfePessoaJuridica.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ProdutoServicoConsumacaoMinima.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.DeliveryEntregaGratis.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ValorMinimoDeliveryEntregaGratis.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirPreVendaEmFolhaA4.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.OrientacaoDanfeNfePdv.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.CouvertArtistico.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirParcelamentoDavDavOs.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirMarca.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ModalidadeFretePadraoMobile.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.TransportadoraPadraoMobile.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.MostrarSomenteItensComQuantidadeSaldoPositiva.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ImprimirPreferencialmenteNomeFantasia.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ModeloEmailNotaFiscalEletronicaTransportadora.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.ExibirTotalBrutoNosImpressos.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            this.SolicitarCompartilhamentoWhatsApp.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            // This list has to cover every property declared above. At present it contains 37
            // calls for 37 settings, one per property in declaration order.
            this.UtilizarFuncionalidadeSegmentacaoItensOrcamento.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
        }
        /// <summary>
        /// A parameterless public constructor is present, so Saida can be created without
        /// arguments, for example when it is rebuilt from storage.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Saida()
        {
            // InitializeReferences is declared elsewhere in this partial class. It runs on every
            // construction, before any setting is read through the accessors above.
            this.InitializeReferences();
        }
    }
}
