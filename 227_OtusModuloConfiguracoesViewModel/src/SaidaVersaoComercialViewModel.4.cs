/*
 * Holds one slice of the properties of a partial view model that edits a ConfiguracaoDto, mostly
 * selection, combo-box and boolean wrapper view models plus a few lists. Every wrapper property
 * reads and writes through the base class's GetProperty and SetProperty helpers, which key the
 * stored value by the property named in the lambda. Tomadores is the exception, a plain
 * auto-property that bypasses that store. MdfeVisivel is derived rather than stored and is
 * recomputed from system permissions on each read.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Configuracoes.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public partial class SaidaVersaoComercialViewModel : Infraestrutura.ViewModels.ViewModelDtoBase<ConfiguracaoDto>
    {
        /// <summary>
        /// A selection wrapper over WhatsApp message templates; this and the next three properties
        /// share that type and differ only in the key the lambda gives the base store.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemConhecimentoTransporteEletronico
        {
            // The lambda must name this same property, because the base helper keys the value by
            // it; copying a getter without renaming the lambda would read another property's
            // value.
            get { return GetProperty(() => ModeloMensagemConhecimentoTransporteEletronico); }
            // Writes go through SetProperty rather than a field so the base class's handling
            // applies on each assignment; a property changed to a plain field would lose that
            // handling.
            set { SetProperty(() => ModeloMensagemConhecimentoTransporteEletronico, value); }
        }

        public Infraestrutura.ViewModels.Tipos.SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemConhecimentoTransporteEletronicoCancelado
        {
            get { return GetProperty(() => ModeloMensagemConhecimentoTransporteEletronicoCancelado); }
            set { SetProperty(() => ModeloMensagemConhecimentoTransporteEletronicoCancelado, value); }
        }

        public Infraestrutura.ViewModels.Tipos.SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemManifestoEletronicoDocumentoFiscal
        {
            get { return GetProperty(() => ModeloMensagemManifestoEletronicoDocumentoFiscal); }
            set { SetProperty(() => ModeloMensagemManifestoEletronicoDocumentoFiscal, value); }
        }

        public Infraestrutura.ViewModels.Tipos.SelecaoViewModel<MensagemWhatsappModeloDto> ModeloMensagemDav
        {
            get { return GetProperty(() => ModeloMensagemDav); }
            set { SetProperty(() => ModeloMensagemDav, value); }
        }

        /// <summary>
        /// A combo-box wrapper, as are TiposLimiteValorCashback, FormulaCreditoPresumido and
        /// OrientacaoDanfeNfePdv.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.ComboBoxViewModel FormulaDifal
        {
            get { return GetProperty(() => FormulaDifal); }
            set { SetProperty(() => FormulaDifal, value); }
        }

        /// <summary>
        /// Uses its own list view model type instead of a generic wrapper, so any filtering or
        /// visibility rules for payment kinds live in that type, not here.
        /// </summary>
        public ListaEspeciePagamentoVisivelViewModel ListaEspeciePagamentoVisivel
        {
            get { return GetProperty(() => ListaEspeciePagamentoVisivel); }
            set { SetProperty(() => ListaEspeciePagamentoVisivel, value); }
        }

        public Infraestrutura.ViewModels.Tipos.ComboBoxViewModel TiposLimiteValorCashback
        {
            get { return GetProperty(() => TiposLimiteValorCashback); }
            set { SetProperty(() => TiposLimiteValorCashback, value); }
        }

        /// <summary>
        /// Held in a string-list view model type whose name says it upper-cases entries; this class
        /// does no normalisation of its own.
        /// </summary>
        public ListaStringToUpperViewModel ListaPessoasAutorizadasAcessarXml
        {
            get { return GetProperty(() => ListaPessoasAutorizadasAcessarXml); }
            set { SetProperty(() => ListaPessoasAutorizadasAcessarXml, value); }
        }

        /// <summary>
        /// Unlike the properties around it, this is an auto-property with its own backing field, so
        /// assigning a new list does not pass through SetProperty; code relying on the base
        /// helper's reaction to a change will not see replacements of this list.
        /// </summary>
        public Lista<KeyValuePair<string, TipoTomador>> Tomadores { get; set; }

        public Infraestrutura.ViewModels.Tipos.ComboBoxViewModel FormulaCreditoPresumido
        {
            get { return GetProperty(() => FormulaCreditoPresumido); }
            set { SetProperty(() => FormulaCreditoPresumido, value); }
        }

        /// <summary>
        /// A boolean wrapper; this and the next seven properties of the same type share one
        /// pattern, each stored under its own name.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirCodigoBarrasItemDanfeNfe
        {
            get { return GetProperty(() => ImprimirCodigoBarrasItemDanfeNfe); }
            set { SetProperty(() => ImprimirCodigoBarrasItemDanfeNfe, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirStItemDanfeNfe
        {
            get { return GetProperty(() => ImprimirStItemDanfeNfe); }
            set { SetProperty(() => ImprimirStItemDanfeNfe, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirFcpItemDanfeNfe
        {
            get { return GetProperty(() => ImprimirFcpItemDanfeNfe); }
            set { SetProperty(() => ImprimirFcpItemDanfeNfe, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirUnidadeQuantidadeTributariaItemDanfeNfe
        {
            get { return GetProperty(() => ImprimirUnidadeQuantidadeTributariaItemDanfeNfe); }
            set { SetProperty(() => ImprimirUnidadeQuantidadeTributariaItemDanfeNfe, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirNumeroEItemPedidoCompraItemDanfeNfe
        {
            get { return GetProperty(() => ImprimirNumeroEItemPedidoCompraItemDanfeNfe); }
            set { SetProperty(() => ImprimirNumeroEItemPedidoCompraItemDanfeNfe, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirLocalizacao
        {
            get { return GetProperty(() => ImprimirLocalizacao); }
            set { SetProperty(() => ImprimirLocalizacao, value); }
        }

        /// <summary>
        /// Stored separately from ImprimirLocalizacao, and nothing in this class ties the two
        /// together, so either can be set without the other.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel OrdenarLocalizacao
        {
            get { return GetProperty(() => OrdenarLocalizacao); }
            set { SetProperty(() => OrdenarLocalizacao, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirNcm
        {
            get { return GetProperty(() => ImprimirNcm); }
            set { SetProperty(() => ImprimirNcm, value); }
        }

        /// <summary>
        /// A combo-box wrapper placed among boolean flags; its options are supplied by whatever
        /// fills the wrapper, not by this class.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.ComboBoxViewModel OrientacaoDanfeNfePdv
        {
            get { return GetProperty(() => OrientacaoDanfeNfePdv); }
            set { SetProperty(() => OrientacaoDanfeNfePdv, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirParcelamentoDavDavOs
        {
            get { return GetProperty(() => ImprimirParcelamentoDavDavOs); }
            set { SetProperty(() => ImprimirParcelamentoDavDavOs, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ImprimirMarca
        {
            get { return GetProperty(() => ImprimirMarca); }
            set { SetProperty(() => ImprimirMarca, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel MostrarSomenteItensComQuantidadeSaldoPositiva
        {
            get { return GetProperty(() => MostrarSomenteItensComQuantidadeSaldoPositiva); }
            set { SetProperty(() => MostrarSomenteItensComQuantidadeSaldoPositiva, value); }
        }

        /// <summary>
        /// Uses EmailModeloDto rather than the WhatsApp template type used by the other Modelo
        /// properties, so its selection list is built from e-mail templates.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.SelecaoViewModel<EmailModeloDto> ModeloEmailNotaFiscalEletronicaTransportadora
        {
            get { return GetProperty(() => ModeloEmailNotaFiscalEletronicaTransportadora); }
            set { SetProperty(() => ModeloEmailNotaFiscalEletronicaTransportadora, value); }
        }

        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel ExibirTotalBrutoNosImpressos
        {
            get { return GetProperty(() => ExibirTotalBrutoNosImpressos); }
            set { SetProperty(() => ExibirTotalBrutoNosImpressos, value); }
        }

        /// <summary>
        /// A plain boolean flag like the print options above; any calculation it controls happens
        /// outside this class.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel CalcularPesoPrecoAutomaticoMdfe
        {
            get { return GetProperty(() => CalcularPesoPrecoAutomaticoMdfe); }
            set { SetProperty(() => CalcularPesoPrecoAutomaticoMdfe, value); }
        }

        /// <summary>
        /// The last stored boolean wrapper in this part of the class; it follows the same
        /// GetProperty and SetProperty pattern as the rest.
        /// </summary>
        public Infraestrutura.ViewModels.Tipos.BoleanoViewModel SolicitarCompartilhamentoWhatsApp
        {
            get { return GetProperty(() => SolicitarCompartilhamentoWhatsApp); }
            set { SetProperty(() => SolicitarCompartilhamentoWhatsApp, value); }
        }

        /// <summary>
        /// Expression-bodied with no backing value, so each read asks DadosSistema again. It is
        /// true when the current user can run a function for the Administrador or
        /// AdministradorIndustria types, or when additional module 84 is present. The || operator
        /// short-circuits, so the module check is skipped when the permission check already
        /// succeeds.
        /// </summary>
        public bool MdfeVisivel => Infraestrutura.Models.DadosSistema.PodeExecutarFuncao(new[] { typeof(Administrador), typeof(AdministradorIndustria) }) 
                                   || Infraestrutura.Models.DadosSistema.ContemModuloAdicional(84);
    }
}
