/*
 * Wraps a query's outcome: a page of BaseDto items, paging values, a success flag and error text.
 * The KnownType attributes let DataContractSerializer carry the listed concrete subclasses inside
 * the base-typed Lista.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto
{
    [KnownType(typeof(ItemMesaContaMobileDto))]
    [KnownType(typeof(DepartamentoMobileDto))]
    [KnownType(typeof(UsuarioMobileDto))]
    [KnownType(typeof(TabelaPrecoMobileDto))]
    [KnownType(typeof(LinhaConferenciaMobileDto))]
    [KnownType(typeof(MesaContaMobileDto))]
    [KnownType(typeof(ItemMapaMesaMobileDto))]
    [KnownType(typeof(CardapioMobileDto))]
    [KnownType(typeof(FluxoCaixaMobileDto))]
    [KnownType(typeof(ContaDto))]
    [KnownType(typeof(ContaMovimentacaoMobileDto))]
    [KnownType(typeof(PedidoVendaMobileDto))]
    [KnownType(typeof(SubGrupoMobileDto))]
    [KnownType(typeof(ProdutoEmpresaMobileDto))]
    [KnownType(typeof(FormaPagamentoDto))]
    [KnownType(typeof(MesaContaCreditoDto))]
    [KnownType(typeof(PessoaMobileDto))]
    [KnownType(typeof(ClienteMobileDto))]
    [KnownType(typeof(MunicipioMobileDto))]
    public class ResultadoDto : IPaginaDto
    {
        /// <summary>
        /// Starts as an empty list, so callers can enumerate a new result without a null check
        /// unless a setter assigns null.
        /// </summary>
        private IEnumerable<BaseDto> lista = new List<BaseDto>();
        /// <summary>
        /// The error is kept as message text rather than an Exception object, so it serializes like
        /// any other string.
        /// </summary>
        private string exception = string.Empty;

        public IEnumerable<BaseDto> Lista
        {
            get { return lista; }
            set { lista = value; }
        }

        /// <summary>
        /// Defaults describe the first page of 30 items when a caller sets no paging.
        /// </summary>
        public short Pagina { get; set; } = 1;

        public int Tamanho { get; set; } = 30;

        /// <summary>
        /// Defaults to false, so a result is reported as failed unless code explicitly marks it
        /// successful.
        /// </summary>
        public bool ResultadoOk { get; set; }

        public string Exception
        {
            get { return exception; }
            set { exception = value; }
        }

        public long NumeroMesaConta { get; set; }
    }
}
