/*
 * Drives a fiscal printer model through native declarations and passes each return code to
 * TratarRetornoDoComando. CarregarPermissaoDescontoIss sets PermiteDescontoIss from one bit of the
 * fiscal flags word. VenderItem formats product fields to fixed widths before it registers a sale.
 * CarregarTotalizadoresNaoFiscais rebuilds the non-fiscal totalizer list by pairing names with
 * counters by position. IdentificarConsumidor has an empty body.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public class BematechMp4000 : BematechDefault
    {
        public override void CarregarPermissaoDescontoIss()
        {
            var status = 0;
            var retorno = BematechDeclaracoes.Bematech_FI_FlagsFiscais3MFD(ref status);
            TratarRetornoDoComando(retorno);
            // The flag is reset first, so a flags word without bit 8 leaves the permission off.
            PermiteDescontoIss = false;
            // The higher bits are subtracted in turn, and only bit 8 sets the permission; status
            // 136 (128 + 8) becomes 8 and yields true, while 48 (32 + 16) becomes 0 and yields
            // false.
            if ((status & 128) == 128)
            {
                status -= 128;
            }
            if ((status & 64) == 64)
            {
                status -= 64;
            }
            if ((status & 32) == 32)
            {
                status -= 32;
            }
            if ((status & 16) == 16)
            {
                status -= 16;
            }
            if ((status & 8) == 8)
            {
                PermiteDescontoIss = true;
            }
        }

        public override void IdentificarConsumidor(IEcfConsumidor consumidor)
        {
        }

        protected override void VenderItem(IEcfProdutoServico produtoServico)
        {
            // The code is trimmed, filled on the left with '0' up to 14 characters and cut to 14,
            // so it fits a 14-character field.
            var codigo = (produtoServico.Codigo.LimparEspacos().PreencherComCaractere(Direcao.Esquerda, 14, '0')).CopiarTexto(14);
            var descricao = (produtoServico.Descricao.LimparEspacos()).CopiarTexto(200);
            var aliquota = (string)EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);
            // Unit price is sent as a 9-character field and quantity as an 8-character one, each
            // with its configured number of decimals.
            var valorUnitario = produtoServico.PrecoUnitario.FormatarCampoValor(CasasDecimaisPrecoUnitario, 9, false);
            var quantidade = produtoServico.Quantidade.FormatarCampoValor(CasasDecimaisQuantidade, 8, false);
            var unidade = produtoServico.UnidadeMedida.LimparEspacos().CopiarTexto(2);
            var retorno = BematechDeclaracoes.Bematech_FI_VendeItemArredondamentoMFD(codigo, descricao, aliquota, unidade, quantidade, valorUnitario, "0", "0", false);
            TratarRetornoDoComando(retorno);
        }

        public override void CarregarTotalizadoresNaoFiscais()
        {
            TotalizadoresNaoFiscais.Clear();
            var nomeTotalizadores = RetornarNomeTotalizadoresNaoFiscais();
            var indiceTotalizadores = RetornarContadoresTotalizadoresNaoFiscais();
            // Only as many entries as the shorter array are built; 5 names and 3 counters give 3
            // totalizers.
            var maximo = (nomeTotalizadores.Count() >= indiceTotalizadores.Count())
                ? indiceTotalizadores.Count()
                : nomeTotalizadores.Count();
            var indice = 0;
            while (indice < maximo)
            {
                TotalizadoresNaoFiscais.Add(RetornarComprovanteNaoFiscal(indice, nomeTotalizadores[indice],indiceTotalizadores[indice]));
                indice++;
            }
        }

        private string[] RetornarNomeTotalizadoresNaoFiscais()
        {
            var totalizadores = new StringBuilder();
            // The builder is sized to 599 characters before the call, which gives the native
            // routine a buffer to fill.
            totalizadores.Length = 599;
            var retorno = BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresNaoFiscaisCV0909(totalizadores);
            TratarRetornoDoComando(retorno);
            return totalizadores.ToString().Split(RetornarCaractereSeparador()).ToArray();
        }

        private EcfComprovanteNaoFiscal RetornarComprovanteNaoFiscal(int indiceAtual, string nomeTotalizador, string indiceTotalizador)
        {
            // A counter that is not a number leaves contador at 0.
            int.TryParse(indiceTotalizador, out int contador);
            // Id keeps the zero-based position, while Indice is one-based and padded to two
            // digits, so position 0 becomes "01".
            var comprovanteNaoFiscal = new EcfComprovanteNaoFiscal()
            {
                Id = indiceAtual,
                Indice = (indiceAtual + 1).ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 2, '0'),
                Descricao = nomeTotalizador == null ? string.Empty : nomeTotalizador.LimparEspacos(),
                Contador = contador,
                Valor = RetornarValorDoTotalizadorNaoFiscal(nomeTotalizador.LimparEspacos())
            };
            return comprovanteNaoFiscal;
        }
    }
}
