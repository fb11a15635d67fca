/*
 * Builds and manages the electronic fiscal coupon (CF-e) of a point-of-sale sale, then prints,
 * cancels and emails it. The coupon being built lives in CfeDto: Abrir creates it, and Vender, the
 * adjustment methods, EfetuarPagamento and IdentificarConsumidor fill it in. Finalizar then
 * renumbers its items, and FinalizarDocumentoFiscal or Cancelar discards it. Subclasses supply the
 * till number and override CancelarVenda to do the actual cancellation. UltimoCfeDto holds the
 * last issued coupon, which Cancelar and the Retornar accessors read. Cancelar(CFeCancDto, string)
 * marks the stored sale as canceled and saves it, then reverses cash, pharmacy-portal,
 * digital-wallet and card side effects. Printing and emailing pick a report layout from the
 * configured roll width.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson.Serialization;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Models.LoaderProcesso;
using Otus.Infraestrutura.Reports;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Projections;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Infrastructure.Crosscutting.Service;

namespace Otus.Modulo.PontoDeVendas.Services
{
    /// <summary>
    /// Derived classes must implement ObterNumeroCaixa; CancelarVenda can be overridden, and by
    /// default it only raises the canceled event.
    /// </summary>
    public abstract class CFeService : EmissorNaoFiscalService
    {
        #region [ Fields ]

        protected readonly IImpressoraNaoFiscalService ImpressoraNaoFiscalService;
        protected readonly ISessaoService SessaoService;
        protected readonly IWService Service;
        protected readonly IConfiguracaoClientService ConfiguracaoClientService;
        protected readonly IRepositoryRead<Movimentacao> MovimentacaoRepositoryRead;
        protected readonly IRepositoryWrite<Movimentacao> MovimentacaoRepositoryWrite;
        protected IEnvioEmailService ServiceEmail;
        protected readonly INotificacao Notificacao;
        /// <summary>
        /// Set by IdentificarConsumidor only when a coupon is already open. It is cleared in
        /// EnviarEmail's finally block, so each value serves at most one email.
        /// </summary>
        protected string EmailCliente;
        /// <summary>
        /// The coupon being built. Null means no coupon is open: Vender then opens one, and
        /// SetarCFeDto may install one.
        /// </summary>
        protected CFeDto CfeDto;
        /// <summary>
        /// The last issued coupon. This class only reads it: Cancelar needs it for closed
        /// documents, and the Retornar methods fall back to empty string or zero when it is null.
        /// </summary>
        protected CFeDto UltimoCfeDto;
        /// <summary>
        /// The recipient actually used by the last send. ObterEnvioEmailService sets it after the
        /// dialog may have changed the address, and the success notification shows it.
        /// </summary>
        private string _emailDestinatario;
        private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;
        private readonly IFarmaciaService _farmaciaService;

        #endregion

        protected CFeService(IImpressoraNaoFiscalService impressoraNaoFiscalService,
                            ISessaoService sessaoService,
                            IWService service,
                            IConfiguracaoClientService configuracaoClientService,
                            IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
                            IRepositoryWrite<Movimentacao> movimentacaoRepositoryWrite,
                            INotificacao notificacao,
                            IShipayService shipayService,
                            IRepositoryRead<Pessoa> pessoaRepositoryRead,
                            IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite,
                            IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead,
                            IFarmaciaService farmaciaService,
                            ITefService tefService)
            : base(impressoraNaoFiscalService, service, shipayService, pessoaRepositoryRead, tefService)
        {
            ImpressoraNaoFiscalService = impressoraNaoFiscalService;
            SessaoService = sessaoService;
            Service = service;
            ConfiguracaoClientService = configuracaoClientService;
            MovimentacaoRepositoryRead = movimentacaoRepositoryRead;
            MovimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            Notificacao = notificacao;
            _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;
            _farmaciaService = farmaciaService;
        }

        #region [ Properties ]

        /// <summary>
        /// Null when there is no session service or no session. Abrir and ObterCFeCancDto
        /// dereference it directly, so they need a session with a selected profile.
        /// </summary>
        protected Otus.Infraestrutura.Models.Sessoes.Pessoa Empresa => SessaoService?.Sessao?.Perfis.ItemSelecionado.Empresa;

        #endregion

        #region [ OverrideMethods ]

        /// <summary>
        /// Does nothing when a coupon is already open, so Vender can call it for any item without
        /// losing products already added.
        /// </summary>
        public override void Abrir()
        {
            if (CfeDto != null)
                return;

            CfeDto = new CFeDto
            {
                NumeroCaixa = ObterNumeroCaixa(),
                AssinaturaAplicativoComercial = Empresa.PontoDeVenda.AssinaturaAplicativoComercial,
                CnpjEmitente = Empresa.CpfCnpj,
                IeEmitente = Empresa.Ie,
                ImEmitente = Empresa.Im
            };
        }

        /// <summary>
        /// Unlike the parameterless overload, this always replaces CfeDto. It copies the consumer's
        /// name, document and main delivery address, but not EmailCliente. IdentificarConsumidor
        /// calls it only when no coupon is open.
        /// </summary>
        protected void Abrir(ConsumidorLocal consumidor)
        {
            CfeDto = new CFeDto
            {
                NumeroCaixa = ObterNumeroCaixa(),
                AssinaturaAplicativoComercial = Empresa.PontoDeVenda.AssinaturaAplicativoComercial,
                CnpjEmitente = Empresa.CpfCnpj,
                IeEmitente = Empresa.Ie,
                ImEmitente = Empresa.Im,
                DocumentoCliente = consumidor.Documento,
                NomeCliente = consumidor.Nome,
                LogradouroEntrega = consumidor.Pessoa.Carteira?.EnderecoEntregaPrincipal.Logradouro,
                NumeroEntrega = consumidor.Pessoa.Carteira?.EnderecoEntregaPrincipal.Numero,
                BairroEntrega= consumidor.Pessoa.Carteira?.EnderecoEntregaPrincipal.Bairro,
                ComplementoEntrega = consumidor.Pessoa.Carteira?.EnderecoEntregaPrincipal.Complemento,
                MunicipioEntrega = consumidor.Pessoa.Carteira?.EnderecoEntregaPrincipal.To<EnderecoNacional>().Municipio.Nome,
                UfEntrega = consumidor.Pessoa.Carteira?.EnderecoEntregaPrincipal.To<EnderecoNacional>().Municipio.Uf.Sigla
            };
        }

        /// <summary>
        /// Opens the coupon on the first item sold, then appends the item's DTO projection.
        /// </summary>
        public override void Vender(ItemDocumentoFiscal item)
        {
            if (CfeDto.IsNull())
                Abrir();
            CfeDto.Produtos.Add(item.ProjectedAsDto());
        }

        /// <summary>
        /// The DTO is a projection, so it is removed and re-projected after the domain item
        /// changes. The re-added item ends up at the end of Produtos. Items not in the coupon are
        /// ignored, and the domain item is then left unchanged. The discount is rounded to two
        /// decimals first.
        /// </summary>
        public override void AplicarDesconto(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
            var itemCFeDto = CfeDto.Produtos.FirstOrDefault(x => x.NumeroItem == itemDocumentoFiscal.NumeroItem);
            if (itemCFeDto == null)
                return;
            CfeDto.Produtos.Remove(itemCFeDto);
            itemDocumentoFiscal.ComDesconto(valor.ArredondarParaDuasCasasDecimais());
            CfeDto.Produtos.Add(itemDocumentoFiscal.ProjectedAsDto());
        }

        /// <summary>
        /// Same remove, mutate, re-project sequence as AplicarDesconto, for a surcharge rounded to
        /// two decimals.
        /// </summary>
        public override void AplicarAcrescimo(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
            var itemCFeDto = CfeDto.Produtos.FirstOrDefault(x => x.NumeroItem == itemDocumentoFiscal.NumeroItem);
            if (itemCFeDto == null)
                return;
            CfeDto.Produtos.Remove(itemCFeDto);
            itemDocumentoFiscal.ComAcrescimo(valor.ArredondarParaDuasCasasDecimais());
            CfeDto.Produtos.Add(itemDocumentoFiscal.ProjectedAsDto());
        }

        /// <summary>
        /// Same remove, mutate, re-project sequence, but the new unit price is applied without
        /// rounding.
        /// </summary>
        public override void AlterarPrecoUnitario(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
            var itemCFeDto = CfeDto.Produtos.FirstOrDefault(x => x.NumeroItem == itemDocumentoFiscal.NumeroItem);
            if (itemCFeDto == null)
                return;
            CfeDto.Produtos.Remove(itemCFeDto);
            itemDocumentoFiscal.ComPrecoUnitario(valor);
            CfeDto.Produtos.Add(itemDocumentoFiscal.ProjectedAsDto());
        }

        /// <summary>
        /// A null argument means no subtotal adjustment. Each call sets only the field matching its
        /// type, so a surcharge set earlier stays when a discount is applied later.
        /// </summary>
        public override void Totalizar(AcrescimoDesconto acrescimoDesconto)
        {
            if (acrescimoDesconto == null)
                return;
            if (acrescimoDesconto.Is<Acrescimo>())
                CfeDto.AcrescimoSubtotal = acrescimoDesconto.Valor;
            if (acrescimoDesconto.Is<Desconto>())
                CfeDto.DescontoSubtotal = acrescimoDesconto.Valor;
        }

        /// <summary>
        /// One payment view-model can project to several payment DTOs, hence AddRange.
        /// </summary>
        public override void EfetuarPagamento(ItemPagamentoViewModel item)
        {
            CfeDto.Pagamentos.AddRange(item.ProjectedAsDto());
        }

        /// <summary>
        /// Renumbering runs last, after CancelarItem removals and the adjustment methods' re-adds
        /// may have changed the item list.
        /// </summary>
        public override void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional)
        {
            CfeDto.InformacaoAdicional = mensagemPromocional.ProjectedAsDto();
            CfeDto.ReNumerarItens();
        }

        /// <summary>
        /// The open coupon is discarded before the state is checked. A document that is not closed
        /// only raises the canceled event. A closed one needs UltimoCfeDto; otherwise the user is
        /// told to cancel through the open-CF-e option.
        /// </summary>
        public override void Cancelar(IEstadoDocumentoFiscal estadoDocumentoFiscal, Autorizacao autorizacao)
        {
            CfeDto = null;

            if (!(estadoDocumentoFiscal is DocumentoFiscalFechado))
            {
                OnDocumentoFiscalCanceladoEvent();
                return;
            }

            if (UltimoCfeDto == null)
                throw new Exception("Documento inválido. Faça o cancelamento através da opção 'F9 - Abrir CFe'");

            CancelarVenda(UltimoCfeDto.ChaveAcesso, autorizacao);
        }

        /// <summary>
        /// The default only reports the key as canceled; subclasses override it to perform the
        /// cancellation.
        /// </summary>
        protected virtual void CancelarVenda(string chaveAcesso, Autorizacao autorizacao)
        {
            OnDocumentoFiscalCanceladoEvent(chaveAcesso);
        }

        /// <summary>
        /// VerificarPermissao returns null when permission is not granted, and nothing happens
        /// then. Otherwise the authorization DTO is converted to the domain Autorizacao that
        /// CancelarVenda expects.
        /// </summary>
        public void CancelarCupomFiscalEletronico(string movimentacaoChaveAcesso)
        {
            var autorizacaoDto = SessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>();
            if (autorizacaoDto == null)
                return;
            var autorizacao = AuxiliaresProjection.AutorizacaoProjection.Morfar(autorizacaoDto);

            CancelarVenda(movimentacaoChaveAcesso, autorizacao);
        }

        /// <summary>
        /// Carries the same emitter fields as Abrir, plus the access key of the coupon to cancel.
        /// </summary>
        protected CFeCancDto ObterCFeCancDto(string chaveAcesso)
        {
            return new CFeCancDto
            {
                NumeroCaixa = ObterNumeroCaixa(),
                AssinaturaAplicativoComercial = Empresa.PontoDeVenda.AssinaturaAplicativoComercial,
                CnpjEmitente = Empresa.CpfCnpj,
                IeEmitente = Empresa.Ie,
                ImEmitente = Empresa.Im,
                ChaveAcesso = chaveAcesso,
            };
        }

        /// <summary>
        /// Dispatches on the runtime type; any other CFeBaseDto subtype prints nothing.
        /// </summary>
        public void ImprimirCupomFiscalEletronico(CFeBaseDto dto)
        {
            if (dto is CFeDto cfeDto)
            {
                Imprimir(cfeDto);
            }

            if (dto is CFeCancDto cfeCancDto)
            {
                Imprimir(cfeCancDto);
            }
        }

        public override void IdentificarConsumidor(ConsumidorLocal consumidor)
        {
            // Removing the consumer clears only name and document. Delivery address and
            // EmailCliente keep their earlier values.
            if (consumidor == null)
            {
                if (CfeDto == null)
                    return;
                CfeDto.DocumentoCliente = null;
                CfeDto.NomeCliente = null;
            }
            else
            {
                // With no open coupon, Abrir(consumidor) fills the coupon but leaves EmailCliente
                // unset; only the branch below sets it.
                if (CfeDto == null)
                {
                    Abrir(consumidor);
                    return;
                }
                CfeDto.DocumentoCliente = consumidor.Documento;
                CfeDto.NomeCliente = consumidor.Nome;
                EmailCliente = consumidor.Pessoa?.Carteira?.EmailPrincipal?.Endereco;
                CfeDto.LogradouroEntrega = consumidor.Pessoa?.Carteira?.EnderecoEntregaPrincipal.Logradouro;
                CfeDto.NumeroEntrega = consumidor.Pessoa?.Carteira?.EnderecoEntregaPrincipal.Numero;
                CfeDto.BairroEntrega = consumidor.Pessoa?.Carteira?.EnderecoEntregaPrincipal.Bairro;
                CfeDto.ComplementoEntrega = consumidor.Pessoa?.Carteira?.EnderecoEntregaPrincipal.Complemento;
                CfeDto.MunicipioEntrega = consumidor.Pessoa?.Carteira?.EnderecoEntregaPrincipal.To<EnderecoNacional>().Municipio.Nome;
                CfeDto.UfEntrega = consumidor.Pessoa?.Carteira?.EnderecoEntregaPrincipal.To<EnderecoNacional>().Municipio.Uf.Sigla;
            }
        }

        /// <summary>
        /// Clears payments so a retry after a failed transmission starts from an empty payment list
        /// instead of adding the payments a second time.
        /// </summary>
        protected override void OnErroAoTransmitirDocumentoFiscalEvent(string mensagem)
        {
            base.OnErroAoTransmitirDocumentoFiscalEvent(mensagem);
            CfeDto.Pagamentos.Clear();
        }

        /// <summary>
        /// Same payment reset as above, for the failure event.
        /// </summary>
        protected override void OnFalhaAoTransmitirDocumentoFiscalEvent(Events.FalhaAoTransmitirDocumentoFiscalEventArgs eventArgs)
        {
            base.OnFalhaAoTransmitirDocumentoFiscalEvent(eventArgs);
            CfeDto.Pagamentos.Clear();
        }

        /// <summary>
        /// Removes the item with the given number from the open coupon's Produtos.
        /// </summary>
        public override void CancelarItem(int numeroItem)
        {
            var itemCfeDto = CfeDto.Produtos.FirstOrDefault(x => x.NumeroItem == numeroItem);
            CfeDto.Produtos.Remove(itemCfeDto);
        }

        /// <summary>
        /// Reports the emitter as ready without any check.
        /// </summary>
        public override void VerificarEstado()
        {
            OnEmissorProntoEvent();
        }

        #endregion

        #region [ Properties ]

        public TipoMovimentacao Tipo => TipoMovimentacao.CupomFiscalEletronico;

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Used by Abrir and ObterCFeCancDto to fill NumeroCaixa.
        /// </summary>
        protected abstract int ObterNumeroCaixa();

        protected void Imprimir(CFeDto cfe)
        {
            // The question is asked only when the configuration asks for it; otherwise printing
            // goes ahead without asking.
            if (DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressao.Valor)
            {
                var message = DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o CF-e?");
                if (message != MessageBoxResult.Yes)
                    return;
            }

            // The report is built and sent to the printer inside ThreadPrincipal.Executar. A roll
            // width of Quatro selects the 56–58 mm layout; any other width selects the 79–80 mm
            // layout.
            ThreadPrincipal.Executar(() =>
            {
                IRelatorio relatorio;
                if (DadosSistema.TamanhoBobina == TamanhoBobina.Quatro)
                {
                    relatorio = ExtratoCfeSatAutorizado56Mm57Mm58Mm.Criar().ComCFe(cfe).ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                        .ComRollPaper(DadosSistema.RollPaper).ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                        .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35).Build();
                }
                else
                {
                    relatorio = ExtratoCfeSatAutorizado79Mm80Mm.Criar().ComCFe(cfe).ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                        .ComRollPaper(DadosSistema.RollPaper).ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                        .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35).Build();
                }
                ImpressoraNaoFiscalService.Imprimir(relatorio);
            });
        }

        public void ImprimirTicketTroca(MovimentacaoDto movimentacao)
        {
            // When the exchange-ticket option is off, nothing is asked or printed; when on, the
            // user is always asked.
            if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressaoTicketTroca.Valor)
            {
                return;
            }

            var message = DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o ticket de troca?");
            if (message != MessageBoxResult.Yes)
                return;

            IRelatorio relatorio = DadosSistema.TamanhoBobina == TamanhoBobina.Quatro
                ? new RelatorioTicketTroca56Mm57Mm58Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) as IRelatorio
                : new RelatorioTicketTroca79Mm80Mm(movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
            // The report is built first, but it is printed only when a movement was given.
            if (HelperObject.IsNotNull(movimentacao))
                ImpressoraNaoFiscalService.Imprimir(relatorio);
        }

        public void ImprimirValoresCliente(MovimentacaoDto movimentacao)
        {
            try
            {
                // Returns early only when at least one of the two options is off and the person is
                // the system's reserved consumer. Example: balance on, cashback off, reserved
                // consumer means return; both on means the reserved consumer goes on.
                if (!DadosSistema.ConfiguracaoDto.Saida.ImprimirSaldoDevedorAposVenda.Valor || !DadosSistema.ConfiguracaoDto.Saida.ImprimirCashbackDisponivelAposVenda.Valor)
                    if (movimentacao.Pessoa.ConsumidorReservadoSistema)
                        return;

                var possuiPermissaoExibirSaldo = DadosSistema.ConfiguracaoDto.Saida.ImprimirSaldoDevedorAposVenda.Valor;
                var possuiPermissaoExibirCashback = DadosSistema.ConfiguracaoDto.Saida.ImprimirCashbackDisponivelAposVenda.Valor;

                // Remote queries run only for the enabled option; a disabled value stays zero. So
                // with both options off, the check below returns.
                var saldoDispobilizado = possuiPermissaoExibirSaldo ? Service.Canal<IRecebimentoModuleService, decimal>(service => service.ObterSaldoDevedor(movimentacao.Pessoa.Id)) : decimal.Zero;
                var cashbackDisponivel = possuiPermissaoExibirCashback ? Service.Canal<IPessoaModuleService, IEnumerable<ItemCreditoDebitoCashbackDto>>(service => service.ObterItensCreditoDebitoCashback(movimentacao.Pessoa.Id))
                                                                               .Sum(item => item.Valor) : decimal.Zero;

                // Example: balance 0 and cashback 15 goes on to print; balance 0 and cashback 0
                // returns.
                if (saldoDispobilizado <= 0 && cashbackDisponivel <= 0)
                    return;

                IRelatorio relatorio = DadosSistema.TamanhoBobina == TamanhoBobina.Quatro
                    ? new RelatorioValoresCliente56Mm57Mm58Mm(movimentacao.Pessoa, saldoDispobilizado, cashbackDisponivel, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                        DadosSistema.RollPaper, possuiPermissaoExibirSaldo, possuiPermissaoExibirCashback)
                    : new RelatorioValoresCliente79Mm80Mm(movimentacao.Pessoa, saldoDispobilizado, cashbackDisponivel, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, 
                        DadosSistema.RollPaper, possuiPermissaoExibirSaldo, possuiPermissaoExibirCashback);
                ImpressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception ex)
            {
                // Errors here are shown to the user and not rethrown, so a failed balance print
                // does not interrupt the caller.
                HelperException.ShowLastException(ex);
            }
        }

        protected void Imprimir(CFeCancDto cfeCanc)
        {
            // Same optional confirmation as the authorized-coupon print, with its own question.
            if (DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressao.Valor)
            {
                var message = DialogoFactory.MostrarDialogoSimNao("Deseja imprimir o cancelamento do CF-e?");
                if (message != MessageBoxResult.Yes)
                    return;
            }

            // Unlike the authorized extract, the margin comes from the client printer
            // configuration and no RollPaper is set.
            ThreadPrincipal.Executar(() =>
            {
                IRelatorio relatorio;
                if (DadosSistema.TamanhoBobina == TamanhoBobina.Quatro)
                {
                    relatorio = ExtratoCfeSatCancelado56Mm57Mm58Mm.Criar().ComCFeCanc(cfeCanc)
                        .ComMargemEsquerda(ConfiguracaoClientService?.ObterConfiguracao()?.ImpressoraNaoFiscal?.RetornarMargemEsquerda()).ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                        .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35).Build();
                }
                else
                {
                    relatorio = ExtratoCfeSatCancelado79Mm80Mm.Criar().ComCFeCanc(cfeCanc)
                        .ComMargemEsquerda(ConfiguracaoClientService?.ObterConfiguracao()?.ImpressoraNaoFiscal?.RetornarMargemEsquerda()).ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem)
                        .ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35).Build();
                }
                ImpressoraNaoFiscalService.Imprimir(relatorio);
            });
        }

        /// <summary>
        /// Loads the stored sale and marks it canceled. The record carries the session user, an
        /// authorization by the given user dated now, and the cancellation XML. The record is saved
        /// before any payment or portal reversal runs.
        /// </summary>
        protected CupomFiscalEletronico Cancelar(CFeCancDto cfeCancelado, string usuarioAutorizouCancelamento)
        {
            var movimentacaoExistente = ObterCupomFiscalEletronicoParaCancelar(cfeCancelado.ChaveAcessoCfeCancelado);
            movimentacaoExistente.SetarSituacaoCancelado(SessaoService.Sessao.NomeUsuario, new Autorizacao(new PermitirCancelarDocumentoFiscal(),
                                                                                                            usuarioAutorizouCancelamento,
                                                                                                            DateTime.Now), cfeCancelado.XmlTexto);
            MovimentacaoRepositoryWrite.Update(movimentacaoExistente);

            // Sums payments whose species code is 1; a positive sum is passed to
            // ValorSangriaService.AlterarValor.
            var valor = movimentacaoExistente.Pagamentos?.Where(x => x.EspeciePagamento.Codigo == 1).Sum(x => x.Valor) ?? decimal.Zero;

            if (valor > 0)
                new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead).AlterarValor(valor);

            // Only for pharmacies with a portal authorization number: the portal sale is annulled
            // with that operator and number.
            if (DadosSistema.IsFarmacia && !HelperString.IsNullOrEmpty(movimentacaoExistente.NumeroAutorizacaoPortalDrograria))
            {
                _farmaciaService.AnularVendaPortalDrogaria(movimentacaoExistente.OperadoraPortalDrogaria,
                                                           movimentacaoExistente.NumeroAutorizacaoPortalDrograria, 1);
            }

            // Collects every NSU from every transaction of the digital-wallet payments and
            // reverses them together.
            if (movimentacaoExistente.Pagamentos?.OfType<ItemPagamentoCarteiraDigital>().Any() == true)
                EstornarPagamentosDigitais(movimentacaoExistente.Pagamentos?.OfType<ItemPagamentoCarteiraDigital>()
                                                                            .SelectMany(pagamentoCarteiraDigital => pagamentoCarteiraDigital.InformacoesTransacao.Select(transacaoCarteiraDigital => transacaoCarteiraDigital.Nsu)));

            // A card payment qualifies when it has transactions, its species code is not 27, and
            // at least one transaction has a non-empty authorization code. Each transaction
            // becomes network, NSU and value.
            if (movimentacaoExistente.Pagamentos?.OfType<ItemPagamentoCartao>().Any() == true)
                CancelarTransacaoTef(new List<InformacaoTransacao>(movimentacaoExistente.Pagamentos?
                        .OfType<ItemPagamentoCartao>()
                        .Where(x => x.InformacoesTransacao.Any() && x.EspeciePagamento.Codigo != 27 && !x.InformacoesTransacao.All(y => y.CodigoAutorizacaoTransacao.IsNullOrEmpty()))
                        .SelectMany(x => x.InformacoesTransacao.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))));

            // Digital-wallet payments also go through CancelarTransacaoTef. They need a non-zero
            // authorization code and at least one NSU flagged IsNsuValidoCancelamentoShipay.
            if (movimentacaoExistente.Pagamentos?.OfType<ItemPagamentoCarteiraDigital>().Any() == true)
                CancelarTransacaoTef(new List<InformacaoTransacao>(movimentacaoExistente.Pagamentos?
                    .OfType<ItemPagamentoCarteiraDigital>()
                    .Where(x =>x.InformacoesTransacao.Any() && x.EspeciePagamento.Codigo != 27 && x.InformacoesTransacao.Any(y => y.CodigoAutorizacaoTransacao != 0)
                    && x.InformacoesTransacao.Any(y => y.IsNsuValidoCancelamentoShipay))
                    .SelectMany(x => x.InformacoesTransacao.Select(y => new InformacaoTransacao(y.Rede, y.Nsu, y.Valor)))));
            
            return movimentacaoExistente;
        }

        /// <summary>
        /// Looks in the local repository first. Otherwise it asks the remote service for the coupon
        /// as JSON, blocking on Result, and deserializes it with BsonSerializer.
        /// </summary>
        private CupomFiscalEletronico ObterCupomFiscalEletronicoParaCancelar(string chaveAcesso)
        {
            if (MovimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorTipo<CupomFiscalEletronico>().PorChaveAcesso(chaveAcesso)) is CupomFiscalEletronico movimentacaoExistente)
                return movimentacaoExistente;
            var result = Service.Canal<IMovimentacaoSaidaModuleService, Task<string>>(x => x.ObterCupomFiscalEletronicoChaveAcessoJson(chaveAcesso)).Result;
            return BsonSerializer.Deserialize<CupomFiscalEletronico>(result);
        }

        protected async Task EnviarEmailCupomFiscalEletronico(CFeDto cFeDto)
        {
            // Does nothing unless email sending is enabled for the point of sale.
            if (!DadosSistema.ConfiguracaoDto.Saida.EnviarEmailPdv.Valor)
                return;

            try
            {
                // File names derive from the coupon. Example: NumeroExtrato 123 with format
                // {0,8:D8} gives "Extrato CFe 00000123.pdf".
                var nomeArquivoXml = string.Format("{0}-CFe.xml", HelperString.ExtrairChaveDfe(cFeDto.ChaveAcesso));
                var nomeArquivoPdf = string.Format("Extrato CFe {0,8:D8}.pdf", cFeDto.NumeroExtrato);

                var geradorArquivos = new GeradorArquivos(DadosSistema.EmpresaLogada.CpfCnpj);

                // Both target folders are chosen by the year and month that
                // ObterAnoMesPorChaveAcesso derives from the access key.
                var caminhoXml = Path.Combine(geradorArquivos.ObterPastaImpressosXmlAnoMes(TipoDocumento.CFe, geradorArquivos.ObterAnoMesPorChaveAcesso(HelperString.ExtrairChaveDfe(cFeDto.ChaveAcesso))), nomeArquivoXml);
                var caminhoPdf = Path.Combine(geradorArquivos.ObterPastaImpressosPdfAnoMes(TipoDocumento.CFe, geradorArquivos.ObterAnoMesPorChaveAcesso(HelperString.ExtrairChaveDfe(cFeDto.ChaveAcesso))), nomeArquivoPdf);

                IRelatorio relatorio;
                if (DadosSistema.TamanhoBobina == TamanhoBobina.Quatro)
                {
                    relatorio = ExtratoCfeSatAutorizado56Mm57Mm58Mm.Criar().ComCFe(cFeDto).ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                        .ComRollPaper(DadosSistema.RollPaper).ComEmpresaSimplesNacional(DadosSistema.EmpresaLogada.RegimeTributario.IsNot<RegimeNormal>())
                        .ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem).ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35).Build();
                }
                else
                {
                    relatorio = ExtratoCfeSatAutorizado79Mm80Mm.Criar().ComCFe(cFeDto).ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscal)
                        .ComRollPaper(DadosSistema.RollPaper).ComEmpresaSimplesNacional(DadosSistema.EmpresaLogada.RegimeTributario.IsNot<RegimeNormal>())
                        .ComEmpresaLogadaImagemComprimida(DadosSistema.EmpresaLogada.Imagem).ComCodigoIbgeUf(DadosSistema.EmpresaLogada.Municipio?.Uf?.CodigoIbge ?? 35).Build();
                }

                // The XML is written before the PDF is exported, so both files exist before being
                // attached below.
                HelperXml.CriarArquivoXml(cFeDto.XmlTexto, caminhoXml);

                // When protection is on and the client document, after
                // RemoveCaracteresAlfanumerico, has at least six characters, CopiarTexto with 6 of
                // it becomes the PDF's open password. Shorter or empty documents give an
                // unprotected PDF.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(cFeDto.DocumentoCliente).Length >= 6)
                    relatorio.Processar().ExportToPdf(caminhoPdf, new DevExpress.XtraPrinting.PdfExportOptions { PasswordSecurityOptions = { OpenPassword = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(cFeDto.DocumentoCliente), 6) } });
                else
                    relatorio.Processar().ExportToPdf(caminhoPdf);

                var arquivos = new List<AnexoEmail>
                            {
                                new AnexoEmail(caminhoPdf, nomeArquivoPdf),
                                new AnexoEmail(caminhoXml, nomeArquivoXml)
                            };

                // The body placeholders are replaced in place on the fetched configuration before
                // it is used to build the message.
                var configuracaoEmail = await Service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailSatAsync());
                ProcessarCorpoEmailDocumentoFiscalEletronico(configuracaoEmail, cFeDto);

                await EnviarEmail(configuracaoEmail, arquivos, cFeDto);
            }
            catch (Exception ex)
            {
                // Any failure while building files or sending is shown in a dialog and not
                // rethrown.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Changes configuracaoEmail.ModeloEmail.Corpo in place. The coupon number is padded with
        /// ToStringLeftZero(9). A second call finds no tags left to replace.
        /// </summary>
        protected void ProcessarCorpoEmailDocumentoFiscalEletronico(ConfiguracaoEmailDto configuracaoEmail, CFeDto cFeDto)
        {
            configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
                .Replace(TagEmailModeloDocumentoFiscalEletronico.NomeDestinatario.RetornarDescricao(), cFeDto.NomeCliente)
                .Replace(TagEmailModeloDocumentoFiscalEletronico.NumeroCupomFiscal.RetornarDescricao(), cFeDto.NumeroExtrato.ToStringLeftZero(9))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.DataEmissao.RetornarDescricao(), cFeDto.DataEmissao.FormatarData(FormatoData.DataTimeSemSegundos))
                .Replace(TagEmailModeloDocumentoFiscalEletronico.NumeroSerie.RetornarDescricao(), cFeDto.NumeroSerie)
                .Replace(TagEmailModeloDocumentoFiscalEletronico.Total.RetornarDescricao(), cFeDto.Total.FormatarCampoValor());
        }

        public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<AnexoEmail> caminho, CFeDto cFeDto)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                // EmailCliente is the first choice of recipient; ObterEnvioEmailService may
                // replace it through the dialog.
                var emailDestinatario = EmailCliente;

                // The built factory is registered as current before Create, so Create returns a
                // sender configured for this message.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(caminho, configuracaoEmail, emailDestinatario, cFeDto));
                ServiceEmail = EmailServiceFactory.Create();
                await ServiceEmail.Enviar();

                // Shows _emailDestinatario, the address ObterEnvioEmailService finally used,
                // rather than the local variable.
                ThreadPrincipal.Executar(() => Notificacao.MostrarNotificacao($"E-mail enviado para {_emailDestinatario}"));
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
            finally
            {
                // Runs on success or failure: hides the loader and disposes the sender. It also
                // clears EmailCliente so the next sale's email does not reuse this consumer's
                // address.
                LoaderProcessoService.EsconderLoader();
                ServiceEmail?.Dispose();
                EmailCliente = null;
            }
        }

        protected EnvioEmailServiceFactory ObterEnvioEmailService(IEnumerable<AnexoEmail> anexos, ConfiguracaoEmailDto configuracaoEmail, string emailDestinatario, CFeDto cFeDto)
        {
            // A null-object template means no email template is configured, and sending stops with
            // an error.
            if (configuracaoEmail.ModeloEmail.Is<EmailModeloDtoNull>())
                throw new Exception("Verifique as configurações de modelo de e-mail!");
            // When the sender copy option is on, the sender's own address is added as blind copy.
            var emailCopiaOculta = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            var email = new Email().ComAssunto(configuracaoEmail.ModeloEmail.Assunto).ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                                              .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                                              .ComEmailDestinatario(emailDestinatario).ComAnexos(new Lista<AnexoEmail>(anexos));
            // The dialog appears when automatic sending is off or no recipient is known.
            // Cancelling it, or leaving the recipient empty, throws, and EnviarEmail shows that as
            // a message.
            if (!configuracaoEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new EnviarEmail()) != MessageBoxResult.OK)
                    throw new Exception("O e-mail não será enviado.");
                if (email.EmailDestinatario.IsNullOrEmpty())
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
            }
            var envio = new EnvioEmailServiceFactory().SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                                                    .SetarAssunto(email.Assunto)
                                                    .SetarEmailCopiaOculta(emailCopiaOculta)
                                                    .SetarEmailRemetenteParaResposta(email.EmailResposta).SetarEmailRemetente(configuracaoEmail.UsuarioEmail)
                                                    .AdicionarDestinatarios(email.EmailDestinatario, email.EmailDestinatario).SetarMensagem(email.Corpo)
                                                    .SetarPorta(configuracaoEmail.PortaEmail).SetarSenha(configuracaoEmail.SenhaEmail)
                                                    .SetarUsaSsl(configuracaoEmail.UsaSsl).SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);
            // Null attachment entries are skipped.
            foreach (var itemAnexo in email.Anexos.Itens.Where(x => x.IsNotNull()))
                envio.AdicionarAnexo(itemAnexo.CaminhoArquivo, itemAnexo.NomeArquivo);

            _emailDestinatario = email.EmailDestinatario;

            return envio;
        }

        public CFeDto ObterCFeDto()
        {
            return CfeDto;
        }

        /// <summary>
        /// Takes the given coupon only when none is open; an open coupon is never replaced here.
        /// </summary>
        public void SetarCFeDto(CFeDto cFeDto)
        {
            if(CfeDto.IsNull())
                CfeDto = cFeDto;
        }

        public void FinalizarDocumentoFiscal()
        {
            // Discards the open coupon without printing or cancelling anything.
            CfeDto = null;
        }

        public override string RetornarNumeroFabricacao()
        {
            return UltimoCfeDto?.NumeroSerie ?? string.Empty;
        }

        public override string RetornarChaveAcesso()
        {
            return UltimoCfeDto?.ChaveAcesso ?? string.Empty;
        }

        public string RetornarXmlAutorizadoTexto()
        {
            return UltimoCfeDto?.XmlTexto ?? string.Empty;
        }

        public override long RetornarNumeroDocumento()
        {
            return UltimoCfeDto?.NumeroExtrato ?? 0;
        }

        public override DateTime RetornarDataEmissao()
        {
            // Returns the current time, not a date stored on the coupon.
            return DateTime.Now;
        }

        #endregion 

    }
}
