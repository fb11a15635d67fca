/*
 * Builds the reversal for a manual account entry. Estornar copies this entry's fields into the
 * reversal factory and swaps its credit/debit code. The company and user name come from the
 * caller's identity, not from the original entry.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    public class LancamentoManual : MovimentoConta
    {
        public virtual string NomeUsuario { get; protected set; }
        
        /// <summary>
        /// SetarReferenciaLancamentoOrigem ties the reversal back to this entry through its Id. The
        /// result of Criar is cast with as, so it is null rather than an exception if the factory
        /// returns some other type.
        /// </summary>
        public virtual LancamentoManualEstorno Estornar(IUsuarioIdentity usuarioIdentity)
        {
            return FluentFactory<MovimentoContaLancamentoManualEstornoFactory>.Init()
                    .SetarUsuario(usuarioIdentity.NomeUsuario)
                    .SetarReferenciaLancamentoOrigem(this.Id)
                    .SetarAtivo(this.Ativo)
                .SetarDescricao(this.Descricao)
                .SetarDocumento(this.Documento)
                .SetarContaReferencia(this.ContaReferencia)
                .SetarPlanoContaCodigo(this.PlanoContaCodigo)
                .SetarCentroCustoCodigo(this.CentroCustoCodigo)
                .SetarDataHoraCompetencia(this.DataHoraCompetencia)
                .SetarEmpresaReferencia(usuarioIdentity.IdEmpresa)
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarCreditoDebito(FluentFactory<CreditoDebitoFactory>.Init()
                                       .SetarValor(this.CreditoDebito.Codigo == 2 ? this.CreditoDebito.Valor*-1 : this.CreditoDebito.Valor)
                                       .Criar(this.CreditoDebito.Codigo == 1 ? 2 : 1))
                .SetarPropriedadeRural(this.PropriedadeRural)
                .Criar() as LancamentoManualEstorno;
        }
    }
}
