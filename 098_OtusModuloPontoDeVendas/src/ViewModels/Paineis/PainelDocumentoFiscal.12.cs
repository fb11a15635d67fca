/*
 * Event handlers and command guards for the fiscal-document panel. The logon, company-switch,
 * offline and cancellation paths each update shared panel state, and the Can* predicates gate main
 * actions on the offline flag and on permission checks. OnPdvOffiline sets PdvEstadoOffline, and
 * both import guards read it. The company-switch and cancellation paths do their own cleanup first
 * and then close the sale through FinalizarDocumentoFiscal.
 */
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Device.Tef;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MongoDB.Bson;
using Otus.Infraestrutura.Config.IoC;
using Otus.Infraestrutura.Exceptions;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Navegacao;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.Navegacao;
using Otus.Infraestrutura.Services.HotKey;
using Otus.Infraestrutura.Services.Loggers;
using Otus.Infraestrutura.Services.Media;
using Otus.Infraestrutura.Services.Notificacoes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.MenusRapidoPaineis;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PesagemBalanca;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PromocoesPaineis;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.RestaurantePaineis;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.RestaurantePaineis.Impressao;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.RestaurantePaineis.Ifood;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.VendasPaineis;
using Prism.Unity;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.RestaurantePaineis.Delivery;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
{
    /// <summary>
    /// Moves to the next list item, except on the one call right after the operator used the arrow
    /// keys; the flag is cleared on every call.
    /// </summary>
    private void doOutraCoisa()
    {
        if (!Informacao.UsouSetasTeclado)
        {
            Lista.PosicionarNoProximo();
        }
        Informacao.UsouSetasTeclado = false;
    }
    
    /// <summary>
    /// Both import guards return false while the PDV is flagged offline, without consulting the
    /// mesa/conta checks.
    /// </summary>
    private bool CanMainActionAbrirImportacaoParcial()
    {
        return !PdvEstadoOffline && PodeAbrirImportacaoParcialMesaConta();
    }

    private bool CanMainActionAbrirImportacaoParcialMesaContaCliente()
    {
        return !PdvEstadoOffline && PodeAbrirPainelAdicionarMesaContaCreditoCliente();
    }

    private bool CanShowMenuPesquisaMenu()
    {
        // True only when the quick menu may open and the user is an administrator or has
        // additional module 162.
        if (PodeAbrirPainelMenuRapido() && (DadosSistema.IsAdministrador || DadosSistema.ContemModuloAdicional(162)))
        {
            return true;
        }

        return false;
    }

    private void SessaoServiceOnExecutouLogon(ExecutouLogonEvent e)
    {
        TrocarUsuarioVendedor();
    }

    private void SessaoServiceOnTrocouEmpresa(TrocouEmpresaEvent e)
    {
        // The new profile and company are read before the cleanup below; ObjectId.Parse requires
        // the profile's company Id to be a valid ObjectId string.
        _perfilEmpresa = SessaoService.Sessao.Perfis.ItemSelecionado;
        _empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(_perfilEmpresa.Empresa.Id));

        _emissorService?.LimparUltimoDocumentoEmitido();
        SeletorEsquerdo.Get<PainelMenuRapidoBase>()?.Atualizar();
        // Any document still open in the emitter is cancelled before all pre-documents are deleted
        // and the sale is finalized.
        _emissorService?.CancelarSeDocumentoAberto();

        _preDocumentoFiscalRepositoryWrite.DeleteAll();

        FinalizarDocumentoFiscal();

    }

    private void OnMensagemInformativa(ItemDocumentoFiscal evento)
    {
        // Publishes the image of the item, taken as ProdutoLocal when it is one and as
        // ServicoLocal otherwise.
        evento.ProdutoServicoLocal.ToDo<ProdutoServicoLocal>(produto =>
        {
            _eventPublisher.Publish(new SelecionouItemDocumentoFiscalProdutoEvent(produto.Is<ProdutoLocal>()
                ? produto.To<ProdutoLocal>()?.Imagem
                : produto.To<ServicoLocal>()?.Imagem));
        });
    }

    private void OnPdvOffiline()
    {
        // The flag is set before OnPdvOffline runs, so the import guards already refuse by then.
        PdvEstadoOffline = true;
        OnPdvOffline(true);
    }

    private void ExecutaMenu(object x)
    {
        AbrirPainelMenuRapido();
    }
    
    private void Cancelado()
    {
        if (DadosSistema.IsFarmacia)
        {
            // A PBM sale is voided only in pharmacy mode and only when the PBM consult returned an
            // establishment CNPJ; the confirmation appears after AnularVenda returns.
            if (PreDocumentoFiscal?.RetornoConsultaPbm?.CnpjEstabelecimento.IsNotNull() == true)
            {
                _farmaciaService.AnularVenda(PreDocumentoFiscal);
                DialogoFactory.MostrarDialogoConfirma("001 - Operação anterior cancelada com sucesso");
            }
        }

        // Promotional messages are cleared only if a totalization panel is present; the sale is
        // finalized either way.
        Seletor.Get<PainelTotalizacaoBase>()?.LimparMensagensPromocionais();
        FinalizarDocumentoFiscal();
    }
}
