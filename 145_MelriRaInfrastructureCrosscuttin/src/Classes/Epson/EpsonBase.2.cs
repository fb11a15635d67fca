/*
 * Loads Epson fiscal printer data into the base class properties. Each Carregar or Verificar
 * method calls a native EpsonDeclaracoes function that fills a StringBuilder and returns a status.
 * That status goes to TratarRetornoDoComando, its non-throwing variant, or ExecutarComando, and
 * the method then slices fixed-width fields out of the buffer. Table loaders cut the buffer into
 * fixed-length records of 34, 44 or 21 characters and build one object per record, whose Id is its
 * position in the table. Modelo, Tipo, Fabricante and NumeroFabricacao are all set by the single
 * query in GetDadosImpressora.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    // Comandos específicos que devem ser sobrescritos nos comandos agregados.
    public partial class EpsonBase : EcfDefault
    {
        /// <summary>
        /// The maker's name as the printer reports it with its model and serial number.
        /// </summary>
        public string Fabricante { get; private set; }

        /// <summary>
        /// Rebuilds TotalizadoresNaoFiscais from scratch. Each 34-character record splits into a
        /// 2-character number, a 15-character description, a 13-character total (characters 17–29)
        /// and a 4-character counter (characters 30–33).
        /// </summary>
        public override void CarregarTotalizadoresNaoFiscais()
        {
            var tabelaNaoFiscais = ObterTabelaNaoFiscaisEpson();
            var quantidadeIndices = tabelaNaoFiscais.Count();

            TotalizadoresNaoFiscais.Clear();

            for (var index = 0; index < quantidadeIndices; index++)
                TotalizadoresNaoFiscais.Add(
                    CriarEcfComprovanteNaoFiscal(
                        index,
                        tabelaNaoFiscais[index].Substring(0, 2),
                        tabelaNaoFiscais[index].Substring(2, 15),
                        tabelaNaoFiscais[index].Substring(17, 13),
                        tabelaNaoFiscais[index].Substring(30, 4)));
        }

        private EcfComprovanteNaoFiscal CriarEcfComprovanteNaoFiscal(int indice, string numero, string descricao, string totalizador, string valor)
        {
            var ret = new EcfComprovanteNaoFiscal();
            ret.Id = indice;
            ret.Indice = numero;
            ret.Descricao = descricao.Trim();
            ret.Contador = valor.Trim().ToInt();
            // The total carries two implied decimals, so a comma is inserted before the last two
            // digits before conversion. For example, "0000000012345" becomes "00000000123,45",
            // which is 123,45.
            ret.Valor = totalizador.Insert(totalizador.Length - 2, ",").ToDecimal(2, 0);

            return ret;
        }

        private string[] ObterTabelaNaoFiscaisEpson()
        {
            StringBuilder buffer;
            List<string> retorno;
            int indiceTabela;

            // Room for 20 records of 34 characters plus one for the terminator. In C# the leading
            // zero does not make 034 octal, so it is decimal 34.
            buffer = new StringBuilder { Capacity = 034 * 20 + 1 };
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Obter_Tabela_NaoFiscais(buffer));

            retorno = new List<string>();
            // An empty buffer yields an empty array. The returned text must be a whole multiple of
            // 34 characters, or the last Substring throws ArgumentOutOfRangeException.
            for (indiceTabela = 0; indiceTabela < buffer.ToString().Length; indiceTabela += 34)
                retorno.Add(buffer.ToString().Substring(indiceTabela, 34));

            return retorno.ToArray();
        }

        /// <summary>
        /// Rebuilds EspeciesPagamento from 44-character records: code at 0–1, description at 2–16,
        /// accumulated value at 17–29 and the linked-receipt flag at 43. Characters 30–42 are not
        /// read.
        /// </summary>
        public override void CarregarEspeciesPagamento()
        {
            var tabelaPagamento = ObterTabelaPagamentoEpson();
            var quantidadeIndices = tabelaPagamento.Count();

            EspeciesPagamento.Clear();

            for (var index = 0; index < quantidadeIndices; index++)
            {
                EspeciesPagamento.Add(
                    CriarEcfEspeciePagamento(
                        index,
                        tabelaPagamento[index].Substring(00, 02),
                        tabelaPagamento[index].Substring(02, 15),
                        tabelaPagamento[index].Substring(17, 13),
                        tabelaPagamento[index].Substring(43, 01)));
            }
        }

        private EcfEspeciePagamento CriarEcfEspeciePagamento(int indice, string formaPagamento, string descricao, string valor, string utilizaTroco)
        {
            var ret = new EcfEspeciePagamento();
            ret.Id = indice;
            ret.Indice = formaPagamento.Trim();
            ret.Descricao = descricao.Trim();
            // Only an uppercase "S" marks the payment type as taking a linked receipt.
            ret.PermiteVinculado = utilizaTroco == "S";
            // Same two-implied-decimals rule as the non-fiscal totals: "0000000005000" becomes
            // 50,00.
            ret.Valor = valor.Insert(valor.Length - 2, ",").ToDecimal(2, 0);

            return ret;
        }

        private string[] ObterTabelaPagamentoEpson()
        {
            StringBuilder buffer;
            List<string> retorno;
            var indiceTabela = 0;

            // Space for 20 payment records of 44 characters plus a terminator. Each record must be
            // exactly 44 characters, or Substring throws on the last slice.
            buffer = new StringBuilder(020 * 44 + 1);
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Obter_Tabela_Pagamentos(buffer));

            retorno = new List<string>();

            while (indiceTabela < buffer.ToString().Length)
            {
                retorno.Add(buffer.ToString().Substring(indiceTabela, 44));

                indiceTabela += 44;
            }

            return retorno.ToArray();
        }

        /// <summary>
        /// The buffers hold the version, a date in ddMMyyyy and a time in HHmmss, each sized one
        /// more than its text.
        /// </summary>
        public override void CarregarDadosSoftwareBasico()
        {
            StringBuilder versao;
            StringBuilder dataSWB;
            StringBuilder horaSWB;

            int status;

            versao = new StringBuilder(9);
            dataSWB = new StringBuilder(9);
            horaSWB = new StringBuilder(7);

            status = EpsonDeclaracoes.EPSON_Obter_Versao_SWBasicoEX(versao, dataSWB, horaSWB);
            TratarRetornoDoComando(status);

            DateTime data;
            // The TryParseExact result is not checked. On a malformed date or time, data keeps
            // default(DateTime). For example, "25122020" and "153000" parse to 25/12/2020
            // 15:30:00.
            DateTime.TryParseExact(dataSWB + " " + horaSWB, "ddMMyyyy HHmmss", null, DateTimeStyles.AllowWhiteSpaces, out data);

            VersaoSoftwareBasico = versao.ToString().Trim();
            DataHoraSoftwareBasico = data;
        }

        public override void CarregarMarca()
        {
            Marca = MarcaEcf.Epson;
        }

        /// <summary>
        /// Queries the printer only while Modelo is empty. One call to GetDadosImpressora also
        /// fills the maker and serial number.
        /// </summary>
        public override void CarregarModelo()
        {
            if (string.IsNullOrEmpty(Modelo))
                GetDadosImpressora();
        }

        /// <summary>
        /// The 109-character reply holds 20-character fields: model at 0, maker at 60 and serial
        /// number at 80. Characters 20–59 are not read.
        /// </summary>
        private void GetDadosImpressora()
        {
            StringBuilder dadosImp = new StringBuilder(109);

            ExecutarComando(() => EpsonDeclaracoes.EPSON_Obter_Dados_ImpressoraEX(dadosImp));
            Modelo = dadosImp.ToString().Substring(0, 20).Trim();
            // Tipo is always reset to empty here, so CarregarTipo finds it empty and queries the
            // printer again on every call.
            Tipo = string.Empty;
            Fabricante = dadosImp.ToString().Substring(60, 20).Trim();
            NumeroFabricacao = dadosImp.ToString().Substring(80, 20).Trim();
        }

        public override void CarregarNumeroEcf()
        {
            StringBuilder numero = new StringBuilder(8);
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Obter_Numero_ECF_Loja(numero));
            // Only the first three characters are used as the ECF number, so "001..." gives 1. The
            // rest of the buffer is ignored.
            NumeroEcf = numero.ToString().Substring(0, 3).Trim().ToInt();
        }

        public override void CarregarNumeroFabricacao()
        {
            if (string.IsNullOrEmpty(NumeroFabricacao))
                GetDadosImpressora();
        }

        public override void CarregarNumeroUsuario()
        {
            var numero = new StringBuilder(2);
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Obter_Numero_Usuario(numero));
            NumeroUsuario = numero.ToString().Trim().ToInt();
        }

        public override void CarregarPermissaoDescontoIss()
        {
            StringBuilder desconto;

            desconto = new StringBuilder(2);
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Obter_Desconto_Iss(desconto));

            // Only "S", after trimming spaces, enables ISS discount. Any other reply, including an
            // empty one, disables it.
            PermiteDescontoIss = (desconto.ToString().Trim() == "S");
        }

        /// <summary>
        /// Rebuilds RelatoriosGerenciais, giving each 21-character record its table position as Id.
        /// </summary>
        public override void CarregarRelatoriosGerenciais()
        {
            var tabelaTeste = ObterTabelaRelatoriosGerenciaisEpson();

            RelatoriosGerenciais.Clear();

            for (var i = 0; i < tabelaTeste.Length; i++)
                RelatoriosGerenciais.Add(
                    CriarEcfRelatorioGerencial(i, tabelaTeste[i]));
        }

        private string[] ObterTabelaRelatoriosGerenciaisEpson()
        {
            StringBuilder buffer;
            List<string> retornoFormatado;
            int indiceComeco;

            // Room for 20 report records of 21 characters plus the terminator.
            buffer = new StringBuilder(020 * 21 + 1);
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Obter_Tabela_Relatorios_Gerenciais(buffer));

            retornoFormatado = new List<string>();
            for (indiceComeco = 0; indiceComeco < buffer.ToString().Length; indiceComeco += 21)
                retornoFormatado.Add(buffer.ToString().Substring(indiceComeco, 21));

            return retornoFormatado.ToArray();
        }

        private EcfRelatorioGerencial CriarEcfRelatorioGerencial(int indice, string dadoRelatorio)
        {
            var ret = new EcfRelatorioGerencial();
            ret.Id = indice;
            // The 2-character index is left-padded with '0' to length 2.
            ret.Indice = dadoRelatorio.Substring(0, 2).PreencherComCaractere(Direcao.Esquerda, 2, '0');
            // The description takes characters 2–15. Character 16 is skipped before the
            // 4-character counter at 17–20.
            ret.Descricao = dadoRelatorio.Substring(2, 14).Trim();
            ret.Contador = dadoRelatorio.Substring(17, 4).Trim().ToInt();

            return ret;
        }

        public override void CarregarTipo()
        {
            if (string.IsNullOrEmpty(Tipo))
                GetDadosImpressora();
        }

        public override void IniciarComunicacao()
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Serial_Abrir_PortaEX());
        }

        public override void TerminarComunicacao()
        {
            TratarRetornoDoComando(EpsonDeclaracoes.EPSON_Serial_Fechar_Porta());
        }

        public override void VerificarEcfLigado()
        {
            var buffer1 = new StringBuilder(17);
            var buffer2 = new StringBuilder(17);
            var buffer3 = new StringBuilder(5);
            var buffer4 = new StringBuilder(101);

            var retorno = EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(buffer1, buffer2, buffer3, buffer4);

            // Ligado is set before the status is handled, so it reflects this query even when
            // handling the status raises an error.
            Ligado = (retorno == 0);

            TratarRetornoDoComando(retorno);
        }

        public override void VerificarTampaAberta()
        {
            var buffer1 = new StringBuilder(17);
            var buffer2 = new StringBuilder(17);
            var buffer3 = new StringBuilder(5);
            var buffer4 = new StringBuilder(101);

            var retorno = EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(buffer1, buffer2, buffer3, buffer4);
            // The non-throwing handler lets the flag be read from the buffer even when the status
            // reports an error.
            TratarRetornoDoComandoSemLancarExcecao(retorno);

            // Character 2 of the first 16-character status field is the cover flag, and "1" means
            // open.
            TampaAberta = buffer1.ToString().Substring(02, 1) == "1";
        }

        public override void VerificarPoucoPapel()
        {
            var buffer1 = new StringBuilder(17);
            var buffer2 = new StringBuilder(17);
            var buffer3 = new StringBuilder(5);
            var buffer4 = new StringBuilder(101);

            var retorno = EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(buffer1, buffer2, buffer3, buffer4);
            TratarRetornoDoComandoSemLancarExcecao(retorno);

            // Character 15 of the same status field is the low-paper flag, and "1" means low.
            PoucoPapel = buffer1.ToString().Substring(15, 1) == "1";
        }

        public override void VerificarReducaoZPendente()
        {
            StringBuilder buffer = new StringBuilder(68);

            int retorno = EpsonDeclaracoes.EPSON_Obter_Dados_Jornada(buffer);

            // Reads characters 65 and 66 of the day data before the status is handled. A reply
            // shorter than 67 characters makes the StringBuilder indexer throw.
            ReducaoZPendente = buffer[65] == '1' && buffer[66] == '0';

            TratarRetornoDoComandoSemLancarExcecao(retorno);
        }
    }
}
