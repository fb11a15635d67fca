using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf
{
    /// <summary>
    /// An item sold in a fiscal coupon, as the Z reduction sent to the tax authority lists it under
    /// its partial totalizer.
    /// </summary>
    public class EnvioPafEcfItem
    {
        public Tributacao Tributacao { get; private set; }

        public decimal AliquotaEcf { get; private set; }

        public string CodigoInterno { get; private set; }

        public bool IsServico { get; private set; }

        public string Descricao { get; private set; }

        public string SiglaUnidadeMedida { get; private set; }

        public decimal Quantidade { get; private set; }

        public decimal TotalDesconto { get; private set; }

        public decimal TotalOutrasDespesas { get; private set; }

        public bool Cancelado { get; private set; }

        public decimal Total { get; private set; }

        public string CodigoBarras { get; private set; }

        public string CodigoEspecificadorSubstituicaoTributaria { get; private set; }

        public string Ncm { get; private set; }

        /// <summary>
        /// The partial totalizer's name as sent, without the printer's two-digit index: a rate's
        /// code with the rate in four digits (T1800 for 18% ICMS, S0500 for 5% ISS), otherwise the
        /// code of the first totalizer of its kind (F1, I1, N1).
        /// </summary>
        public string Totalizador => NomeTotalizador(Tributacao, AliquotaEcf);

        /// <summary>
        /// Whether the totalizer is this item's: by its name, or, when it has none, by the name its
        /// kind of taxation and rate give.
        /// </summary>
        public bool ValidarTotalizador(EnvioPafEcfTotalizador totalizador)
        {
            return totalizador != null && (totalizador.Nome ?? NomeTotalizador(totalizador.Tipo, totalizador.Percentual)) == Totalizador;
        }

        private static string NomeTotalizador(Tributacao tributacao, decimal aliquota)
        {
            var sigla = tributacao.RetornarDescricaoPeloValor<SiglaPafAttribute>();

            return sigla == "T" || sigla == "S"
                ? sigla + (aliquota * 100).ToString("0000", CultureInfo.InvariantCulture)
                : sigla + "1";
        }

        public static EnvioPafEcfItem Criar() => new EnvioPafEcfItem();

        public EnvioPafEcfItem ComTributacao(Tributacao tributacao) { Tributacao = tributacao; return this; }

        public EnvioPafEcfItem ComAliquotaEcf(decimal aliquotaEcf) { AliquotaEcf = aliquotaEcf; return this; }

        public EnvioPafEcfItem ComCodigoInterno(string codigoInterno) { CodigoInterno = codigoInterno; return this; }

        public EnvioPafEcfItem ComIsServico(bool isServico) { IsServico = isServico; return this; }

        public EnvioPafEcfItem ComDescricao(string descricao) { Descricao = descricao; return this; }

        public EnvioPafEcfItem ComSiglaUnidadeMedida(string siglaUnidadeMedida) { SiglaUnidadeMedida = siglaUnidadeMedida; return this; }

        public EnvioPafEcfItem ComQuantidade(decimal quantidade) { Quantidade = quantidade; return this; }

        public EnvioPafEcfItem ComTotalDesconto(decimal totalDesconto) { TotalDesconto = totalDesconto; return this; }

        public EnvioPafEcfItem ComTotalOutrasDespesas(decimal totalOutrasDespesas) { TotalOutrasDespesas = totalOutrasDespesas; return this; }

        public EnvioPafEcfItem ComCancelado(bool cancelado) { Cancelado = cancelado; return this; }

        public EnvioPafEcfItem ComTotal(decimal total) { Total = total; return this; }

        public EnvioPafEcfItem ComCodigoBarras(string codigoBarras) { CodigoBarras = codigoBarras; return this; }

        public EnvioPafEcfItem ComCodigoEspecificadorSubstituicaoTributaria(string codigo) { CodigoEspecificadorSubstituicaoTributaria = codigo; return this; }

        public EnvioPafEcfItem ComNcm(string ncm) { Ncm = ncm; return this; }
    }
}
