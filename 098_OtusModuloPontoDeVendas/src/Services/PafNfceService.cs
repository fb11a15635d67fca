/*
 * Supplies a service type that derives from NfceService without changing its behaviour. It
 * receives the same dependencies as the base class and forwards them to the base constructor. Any
 * logic used through PafNfceService therefore comes from NfceService, so the type can be
 * registered or resolved on its own while sharing the base implementation.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Services
{
    /// <summary>
    /// Declares no fields, properties or overrides of its own, so every member it exposes is
    /// inherited from NfceService.
    /// </summary>
    public class PafNfceService : NfceService
    {
        #region Construtores

        /// <summary>
        /// Takes the nineteen dependencies the base constructor expects and passes each one through
        /// in the same order, with an empty body. Any change to the NfceService constructor
        /// signature has to be mirrored both in this parameter list and in the base call.
        /// </summary>
        public PafNfceService(IImpressoraNaoFiscalService impressoraNaoFiscalService, IWService service,
                              IArquivoAuxiliarService arquivoAuxiliarService, INotificacao notificacao,
                              ISessaoService sessaoService, IRepositoryRead<Pessoa> pessoaRepositoryRead,
                              IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                              IEventPublisher eventPublisher, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                              IRepositoryRead<PromocaoScanntech> promocaoScanntechRepositoryRead,
                              IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
                              IRepositoryBaseWrite<PreDocumentoFiscal> preDocumentoFiscalRepositoryWrite,
                              IShipayService shipayService,
                              IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
                              IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
                              IFarmaciaService farmaciaService,
                              ITefService tefService,
                              IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                              IBoletoProxyService boletoProxyService)
            : base(impressoraNaoFiscalService, service, arquivoAuxiliarService, notificacao, sessaoService,
                  pessoaRepositoryRead, produtoServicoEmpresaRepositoryRead, eventPublisher,
                  operacaoFiscalRepositoryRead, promocaoScanntechRepositoryRead, movimentacaoRepositoryWrite,
                  preDocumentoFiscalRepositoryWrite, shipayService, valorSangriaRepositoryWrite,
                  valorSangriaRepositoryRead, farmaciaService, tefService, movimentacaoRepositoryRead, boletoProxyService)
        {

        }
        #endregion
    }
}
