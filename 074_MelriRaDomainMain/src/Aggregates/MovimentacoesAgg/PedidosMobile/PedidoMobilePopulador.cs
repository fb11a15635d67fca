/*
 * Supplies the populator for mobile orders, whose Populate yields a PedidoMobile as the
 * Movimentacao instance. PedidoMobileFactory creates it and passes itself in.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Exceptions.CadastrosEmpresa;
using MelriRa.Infrastructure.Crosscutting.Exceptions.SequenciaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Exceptions.UnidadesMedidas;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.MovimentacoesVO.NFe;
using MelriRa.Infrastructure.Crosscutting.ValueObject.PessoalVO;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoMobilePopulador : MovimentacaoPopulador
    {
        /// <summary>
        /// Hands the owning factory to the base populator; this constructor keeps no state of its
        /// own.
        /// </summary>
        public PedidoMobilePopulador(MovimentacaoFactory factory) : base(factory)
        {
        }

        /// <summary>
        /// Returns a newly constructed PedidoMobile on every call. Nothing from the factory or from
        /// any DTO is copied into it here.
        /// </summary>
        public override Movimentacao Populate()
        {
            return new PedidoMobile();
        }
    }
}
