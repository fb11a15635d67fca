/*
 * Builds the ICMS data for one line item from either a sale row (Itevendas) or a purchase row
 * (Itecompras). Both constructors first resolve the raw St text into an origin digit and a CST or
 * CSOSN code. They then copy the base, rate, value, ST and deferral figures, converted from double
 * to decimal. The base modalities are fixed to margin of added value and the base percentages to
 * 100. Only the sale constructor fills PercentualMva.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Enums;
using TalriBex.Framework.Services.Dados;
using ProdutoEServicoEmpresa = TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class ItemIcms
    {
        private void ValidarSituacaoTributaria(string st)
        {
            // The same normalized text serves both the table lookups and the length-based origin
            // extraction below.
            var stFormatada = st.RetirarCaracterEspecial().RemoverEspacosEmBranco();

            if (stFormatada.IsNullOrEmpty())
            {
                OrigemMercadoria = 0;
                // CSOSN = 102-Tributada pelo simples nacional sem permissão de credito;
                // CST = 040-Isenta.
                CodigoSituacaoTributaria = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? 102 : 40;
                return;
            }

            // Each table is searched for the whole normalized string converted with ToInt, so any
            // leading origin digit takes part in the comparison.
            var csosn = SituacaoTributaria.TiposCsosns.FirstOrDefault(c => c.Csosn == stFormatada.ToInt());
            var cst = SituacaoTributaria.TiposCsts.FirstOrDefault(c => c.Cst == stFormatada.ToInt());

            // The CSOSN table is checked first, so a number found in both tables is treated as a
            // CSOSN. Only a four-character code yields an origin, taken from its first character;
            // shorter codes get origin 0.
            if (csosn != null)
            {
                OrigemMercadoria = stFormatada.Length == 4 ? stFormatada.Substring(0, 1).ToInt() : 0;
                CodigoSituacaoTributaria = csosn.Csosn;
                return;
            }

            // For a CST, only a three-character code yields an origin, taken from its first
            // character. If neither table matches, OrigemMercadoria and CodigoSituacaoTributaria
            // keep their default value of 0.
            if (cst != null)
            {
                OrigemMercadoria = stFormatada.Length == 3 ? stFormatada.Substring(0, 1).ToInt() : 0;
                CodigoSituacaoTributaria = cst.Cst;
            }
        }

        public ItemIcms(Itevendas iteVenda, string cest)
        {
            ValidarSituacaoTributaria(iteVenda.St);

            ModalidadeBaseCalculo = ProdutoEServicoEmpresa.ModalidadeBaseCalculo.MargemValorAgregado;
            ValorBaseCalculo = iteVenda.Base_Cal_Icms.ToDecimal();
            Percentual = iteVenda.Aliq_Icms.ToDecimal();
            // The base percentages are constants and are not read from the row, so the full base
            // always applies.
            PercentualBaseIcms = 100m;
            Valor = iteVenda.Valor_Icms.ToDecimal();
            ModalidadeBaseCalculoSt = ProdutoEServicoEmpresa.ModalidadeBaseCalculoSt.MargemValorAgregado;
            ValorSt = iteVenda.Valor_Icms_Sub.ToDecimal();
            // Only the sale row has PMva; the purchase constructor below never sets PercentualMva.
            PercentualMva = iteVenda.PMva.ToDecimal();
            PercentualBaseCalculoSt = 100m;
            PercentualDiferimento = iteVenda.Perc_Diferimento.ToDecimal();
            ValorDiferimento = iteVenda.Icms_Diferido.ToDecimal();
            Cest = cest;
        }

        public ItemIcms(Itecompras itecompras, string cest)
        {
            ValidarSituacaoTributaria(itecompras.St);

            ModalidadeBaseCalculo = ProdutoEServicoEmpresa.ModalidadeBaseCalculo.MargemValorAgregado;
            ValorBaseCalculo = itecompras.Base_Cal_Icms.ToDecimal();
            Percentual = itecompras.Aliq_Icms.ToDecimal();
            PercentualBaseIcms = 100m;
            Valor = itecompras.Valor_Icms.ToDecimal();
            ModalidadeBaseCalculoSt = ProdutoEServicoEmpresa.ModalidadeBaseCalculoSt.MargemValorAgregado;
            ValorSt = itecompras.Valor_Icms_Sub.ToDecimal();
            PercentualBaseCalculoSt = 100m;
            PercentualDiferimento = itecompras.Perc_Diferimento.ToDecimal();
            ValorDiferimento = itecompras.Icms_Diferido.ToDecimal();
            Cest = cest;
        }

        public int OrigemMercadoria { get; private set; }
        public int CodigoSituacaoTributaria { get; private set; }
        public ProdutoEServicoEmpresa.ModalidadeBaseCalculo ModalidadeBaseCalculo { get; }
        public decimal ValorBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal PercentualBaseIcms { get; }
        public decimal Valor { get; }
        public ProdutoEServicoEmpresa.ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt { get; }
        public decimal ValorSt { get; }
        public decimal PercentualMva { get; }
        public decimal PercentualBaseCalculoSt { get; }
        public decimal PercentualDiferimento { get; }
        public decimal ValorDiferimento { get; }
        public string Cest { get; }
    }
}
