/*
 * Describes the ICMS rule data shared by item tax objects. It covers the merchandise origin and
 * tax situation codes and the calculation-base modalities for normal and substitution tax. It also
 * covers the rates for tax, MVA, deferral, base reduction and Simples Nacional, and the two
 * poverty-fund shares.
 */
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public interface IIcms
    {
        int CodigoOrigemMercadoria { get; }
        int CodigoSituacaoTributaria { get; }
        ModalidadeBaseCalculo ModalidadeBaseCalculo { get; }
        decimal PercentualBaseCalculo { get; }
        decimal PercentualIcms { get; }
        decimal PercentualInterno { get; }
        ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt { get; }
        decimal PercentualBaseCalculoSt { get; }
        decimal PercentualMva { get; }
        decimal PercentualDiferimento { get; }
        decimal PercentualReducaoBaseCalculo { get; }
        decimal PercentualSimplesNacional { get; }
        decimal PercentualFundoCombatePobreza { get; }
        decimal PercentualFundoCombatePobrezaSt { get; }
    }
}
