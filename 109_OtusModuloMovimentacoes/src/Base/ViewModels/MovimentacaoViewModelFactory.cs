/*
 * Maps a movement DTO's Tipo to the view model that handles that kind of document, and passes the
 * same DTO to its constructor. Sales-side and purchase-side types both resolve here, so callers
 * such as the list row need no knowledge of the concrete classes. The caller still has to project
 * the returned view model; this factory only constructs it.
 */
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra;
using Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada;
using Otus.Modulo.Movimentacoes.Entradas.ViewModels.PedidoDeCompra;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.CupomFiscal;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.CupomFiscalEletronico;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Dav;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.Orcamento;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalConsumidorEletronica;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaManual;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.RegistroVenda;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class MovimentacaoViewModelFactory
    {
        /// <summary>
        /// Reads dto.Tipo directly, so a null dto fails with NullReferenceException before any case
        /// is chosen.
        /// </summary>
        public IViewModelMovimentacao Criar(MovimentacaoBaseDto dto)
        {
            switch (dto.Tipo)
            {
                case TipoMovimentacao.DAV: return new DavViewModel(dto);
                // Fully qualified because its namespace is not imported above.
                case TipoMovimentacao.DavOs: return new Saidas.ViewModels.DavOs.DavOsViewModel(dto);
                case TipoMovimentacao.Orcamento: return new OrcamentoViewModel(dto);
                case TipoMovimentacao.PedidoCompra: return new PedidoCompraViewModel(dto);
                case TipoMovimentacao.NFEntrada: return new NotaFiscalCompraViewModel(dto);
                case TipoMovimentacao.NFXmlEntrada: return new NotaFiscalEletronicaEntradaViewModel(dto);
                case TipoMovimentacao.CupomFiscal: return new CupomFiscalViewModel(dto);
                case TipoMovimentacao.PreVenda: return new PreVendaViewModel(dto);
                case TipoMovimentacao.NFServico: return new NotaFiscalServicoViewModel(dto);
                case TipoMovimentacao.NotaManual: return new NotaManualViewModel(dto);
                case TipoMovimentacao.NFEletronica: return new NotaFiscalEletronicaSaidaViewModel(dto);
                case TipoMovimentacao.NFCEletronico: return new NotaFiscalConsumidorEletronicaViewModel(dto);
                case TipoMovimentacao.Cfe: return new CupomfiscalEletronicoViewModel(dto);
                // DavParaPdv has no view model of its own. It is edited with the same DavViewModel
                // as a plain DAV, so both types produce identical view models.
                case TipoMovimentacao.DavParaPdv: return new DavViewModel(dto);
                case TipoMovimentacao.RegistroVenda: return new RegistroVendaViewModel(dto);
                // Any Tipo not listed above, including an undefined numeric enum value, raises
                // ArgumentOutOfRangeException instead of returning null.
                default: throw new ArgumentOutOfRangeException();
            }
        }
    }
}
