/*
 * Models one sold-item line of a fiscal-printer sale and renders it as a fixed-position text line
 * that starts with "R05". The constructor copies the item data and derives the partial-totalizer
 * code from the tax type, the rate and the rate index. It also starts every cancellation amount at
 * zero. Layout then joins each property in a set order, each formatted to its own length. The two
 * decimal-place counts given at construction control how the quantity, the unit value and the
 * cancelled amounts are written, and they are also written as the record's last two digits.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroR05 : Registro, IRegistroR05
    {
        public RegistroR05
            (
                string numeroDeFabricacao,
                string mfAdicional,
                string modeloDoEcf,
                int numeroDoUsuario,
                int coo,
                long ccfouCvcouCbp,
                int numeroDoItem,
                string idProdutoServicoEmpresa,
                string codigoDoProdutoOuServico,
                string descricao,
                decimal quantidade,
                string unidade,
                decimal valorUnitario,
                decimal descontoSobreItem,
                decimal acrescimoSobreItem,
                decimal valorTotalLiquido,
                int indiceAliquotaEcf,
                Tributacao tributacao,
                decimal aliquota,
                bool cancelado,
                string iat,
                string ippt,
                int casasDecimaisDaQuantidade,
                int casasDecimaisDoValorUnitario
            )
        {
            NumeroDeFabricacao = numeroDeFabricacao;
            MfAdicional = mfAdicional;
            ModeloDoEcf = modeloDoEcf;
            NumeroDoUsuario = numeroDoUsuario;
            COO = coo;
            CCFOuCVCOuCBP = ccfouCvcouCbp;
            NumeroDoItem = numeroDoItem;
            IdProdutoServicoEmpresa = idProdutoServicoEmpresa;
            CodigoDoProdutoOuServico = codigoDoProdutoOuServico;
            Descricao = descricao;
            Quantidade = quantidade;
            Unidade = unidade;
            ValorUnitario = valorUnitario;
            DescontoSobreItem = descontoSobreItem;
            AcrescimoSobreItem = acrescimoSobreItem;
            ValorTotalLiquido = valorTotalLiquido;
            // The code starts as the text carried by the SiglaPafAttribute on the tributacao
            // value. For every tax type other than the two tested below, this text is the whole
            // code.
            TotalizadorParcial = tributacao.RetornarDescricaoPeloValor<SiglaPafAttribute>();
            // Items taxed at a rate or under tax substitution need the rate inside the code. The
            // two-digit index comes first, then the code, then the rate formatted as 00.00 and
            // passed through ApenasNumeros. For example, index 3 and rate 7 give "03", then the
            // code, then the result for "07.00", or "07,00" because string.Format here uses the
            // current culture. Layout writes the combined text into a 7-position field, so longer
            // results depend on how that formatter handles excess.
            if (tributacao == Tributacao.Aliquota || tributacao == Tributacao.SubstituicaoTributaria)
            {
                TotalizadorParcial = $"{indiceAliquotaEcf:00}{TotalizadorParcial}" + string.Format("{0:00.00}", aliquota).ApenasNumeros();
            }
            // Turns the boolean into the enum, whose DescricaoAttribute text is the single
            // character Layout prints.
            IndicadorDeCancelamento = cancelado ? IndicadorDeCancelamento.Sim : IndicadorDeCancelamento.Nao;
            // The cancelled quantity and values always start at zero here and change only through
            // their setters. Layout formats them with the same decimal counts as the quantity and
            // the unit value.
            QuantidadeCancelada = 0;
            ValorCancelado = 0;
            CancelamentoDeAcrescimoNoItem = 0;
            Iat = iat;
            Ippt = ippt;
            CasasDecimaisDaQuantidade = casasDecimaisDaQuantidade;
            CasasDecimaisDoValorUnitario = casasDecimaisDoValorUnitario;
        }

        public override string REG => "R05";
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;
        public string NumeroDeFabricacao { get; set; }
        public string MfAdicional { get; set; }
        public string ModeloDoEcf { get; set; }
        public int NumeroDoUsuario { get; set; }
        public int COO { get; set; }
        public long CCFOuCVCOuCBP { get; set; }
        public int NumeroDoItem { get; set; }
        public string CodigoDoProdutoOuServico { get; set; }
        public string Descricao { get; set; }
        public decimal Quantidade { get; set; }
        public string Unidade { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal DescontoSobreItem { get; set; }
        public decimal AcrescimoSobreItem { get; set; }
        public decimal ValorTotalLiquido { get; set; }
        public string TotalizadorParcial { get; set; }
        public IndicadorDeCancelamento IndicadorDeCancelamento { get; set; }
        public decimal QuantidadeCancelada { get; set; }
        public decimal ValorCancelado { get; set; }
        public decimal CancelamentoDeAcrescimoNoItem { get; set; }
        public string Iat { get; set; }
        public string Ippt { get; set; }
        public int CasasDecimaisDaQuantidade { get; set; }
        public int CasasDecimaisDoValorUnitario { get; set; }
        public string IdProdutoServicoEmpresa { get; set; }

        /// <summary>
        /// Concatenates the fields with no separators, so changing the order or the size of any
        /// piece shifts every field after it. The quantity and the unit value use the decimal
        /// counts chosen by the caller. The discount, the addition and the net total always use 2
        /// decimals. ModeloDoEcf is passed through Formatos.Evidenciar together with ChaveValida
        /// before it is appended.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 3, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDeFabricacao, 20, false) +
                Formatos.FormatarAlfanumericoPafEcf(MfAdicional, 1, false) +
                Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(ModeloDoEcf, 20, false), ChaveValida) +
                Formatos.FormatarNumericoPafEcf(NumeroDoUsuario, 2) +
                Formatos.FormatarNumericoPafEcf(COO, 9) +
                Formatos.FormatarNumericoPafEcf(CCFOuCVCOuCBP, 9) +
                Formatos.FormatarNumericoPafEcf(NumeroDoItem, 3) +
                Formatos.FormatarAlfanumericoPafEcf(CodigoDoProdutoOuServico, 14, false) +
                Formatos.FormatarAlfanumericoPafEcf(Descricao, 100, false) +
                Formatos.FormatarNumericoPafEcf(Quantidade, 7, CasasDecimaisDaQuantidade, false) +
                Formatos.FormatarAlfanumericoPafEcf(Unidade, 3, false) +
                Formatos.FormatarNumericoPafEcf(ValorUnitario, 8, CasasDecimaisDoValorUnitario, false) +
                Formatos.FormatarNumericoPafEcf(DescontoSobreItem, 8, 2, false) +
                Formatos.FormatarNumericoPafEcf(AcrescimoSobreItem, 8, 2, false) +
                Formatos.FormatarNumericoPafEcf(ValorTotalLiquido, 14, 2, false) +
                Formatos.FormatarAlfanumericoPafEcf(TotalizadorParcial, 7, false) +
                Formatos.FormatarAlfanumericoPafEcf(IndicadorDeCancelamento.RetornarDescricaoPeloValor<DescricaoAttribute>(), 1, false) +
                Formatos.FormatarNumericoPafEcf(QuantidadeCancelada, 7, CasasDecimaisDaQuantidade, false) +
                Formatos.FormatarNumericoPafEcf(ValorCancelado, 13, CasasDecimaisDoValorUnitario, false) +
                Formatos.FormatarNumericoPafEcf(CancelamentoDeAcrescimoNoItem, 13, CasasDecimaisDoValorUnitario, false) +
                Formatos.FormatarAlfanumericoPafEcf(Iat, 1, false) +
                Formatos.FormatarAlfanumericoPafEcf(Ippt, 1, false) +
                Formatos.FormatarNumericoPafEcf(CasasDecimaisDaQuantidade, 1) +
                Formatos.FormatarNumericoPafEcf(CasasDecimaisDoValorUnitario, 1);
        }

        /// <summary>
        /// Returns null because no NFC-e counterpart is built for this record, so callers of the
        /// interface method have to handle a null result.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
