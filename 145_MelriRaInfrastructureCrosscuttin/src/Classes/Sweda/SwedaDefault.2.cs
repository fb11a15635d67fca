/*
 * Reads the fiscal printer's configuration and counters through SwedaDeclaracoes calls and stores
 * the results in the inherited state: non-fiscal totalizers, payment types, managerial reports,
 * firmware version and date, model, numbers and flags. Each query passes a StringBuilder whose
 * Capacity sizes the buffer the native call fills, then passes the return code to
 * TratarRetornoDoComandoEx. The returned text is then split on FieldsSeparator() or cut at fixed
 * columns. The two calls to ECF_DataHoraGravacaoUsuarioSWBasicoMFAdicional instead test the return
 * code for 1 themselves, and fall back quietly when it differs.
 */
using System;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class SwedaDefault : EcfDefault
    {
        /// <summary>
        /// Maps a tax code to Tributacao by exact, case-sensitive match; any other text, including
        /// null or a lowercase code, gives Desconhecida.
        /// </summary>
        private Tributacao ConvertTributacao(string a)
        {
            if (a == "F2") return Tributacao.F2;
            if (a == "FS2") return Tributacao.FS2;
            if (a == "N2") return Tributacao.N2;
            if (a == "S") return Tributacao.S;
            if (a == "I2") return Tributacao.I2;
            if (a == "NS2") return Tributacao.NS2;
            if (a == "IS2") return Tributacao.IS2;
            if (a == "F1") return Tributacao.F1;
            if (a == "FS1") return Tributacao.FS1;
            if (a == "N1") return Tributacao.N1;
            if (a == "NS1") return Tributacao.NS1;
            if (a == "I1") return Tributacao.I1;
            if (a == "IS1") return Tributacao.IS1;
            return Tributacao.Desconhecida;
        }

        /// <summary>
        /// Only a five-character trimmed value is read: the first character is dropped, characters
        /// 1-2 become the integer part and 3-4 the cents. For example, "01250" becomes "12,50",
        /// which is parsed with the current culture. Any other length, or a failed parse, gives 0.
        /// </summary>
        private decimal ConvertValorMonetario(string a)
        {
            var b = a.Trim();
            var c = "0,00";

            if (b.Length == 5)
                c = b.Substring(1, 2) + "," + b.Substring(3, 2);

            decimal d;
            decimal.TryParse(c, out d);
            return d;
        }

        public override void CarregarTotalizadoresNaoFiscais()
        {
            // Clearing first keeps a repeated load from appending duplicates.
            TotalizadoresNaoFiscais.Clear();

            var s = ConsultarTotalizadoresNaoFiscais();
            var contadores = ConsultarTotalizadoresNaoFiscaisV2();

            // The name array always has 30 slots, so the counter array must also hold at least 30
            // fields, because slot i is paired with counter i.
            var total = s.Count();

            for (var i = 0; i < total; i++)
                TotalizadoresNaoFiscais.Add(ConvertTotalizadorNaoFiscal(i, s[i], contadores[i]));
        }

        private string[] ConsultarTotalizadoresNaoFiscais()
        {
            // The result is always 30 slots. The last two split fields go to slots 28 and 29, and
            // the earlier fields fill from slot 0. With five fields, slots 0-2 are filled, slots
            // 28-29 get fields 3-4, and slots 3-27 stay null.
            var aux = new string[30];

            var sb = new StringBuilder();
            // Capacity sets the size of the buffer the native call writes into, so it must hold
            // the whole reply.
            sb.Capacity = 599;

            var retorno = SwedaDeclaracoes.ECF_VerificaTotalizadoresNaoFiscaisMFD(sb);
            TratarRetornoDoComandoEx(retorno);

            var temp = sb.ToString().Split(new[] { FieldsSeparator() }).ToArray();

            for (var i = 0; i < temp.Length - 2; i++)
                aux[i] = temp[i];

            aux[28] = temp[temp.Length - 2];
            aux[29] = temp[temp.Length - 1];

            return aux;
        }

        private string[] ConsultarTotalizadoresNaoFiscaisV2()
        {
            var sb = new StringBuilder();
            sb.Capacity = 149;

            var retorno = SwedaDeclaracoes.ECF_ContadoresTotalizadoresNaoFiscaisMFD(sb);
            TratarRetornoDoComandoEx(retorno);

            return sb.ToString().Split(new[] { FieldsSeparator() }).ToArray();
        }

        private EcfComprovanteNaoFiscal ConvertTotalizadorNaoFiscal(int indice, string nome, string contador)
        {
            var totalizadorNaoFiscal = new EcfComprovanteNaoFiscal();
            totalizadorNaoFiscal.Id = indice;
            // Indice is one-based and two digits wide: an Id of 0 gives "01" and an Id of 9 gives
            // "10".
            totalizadorNaoFiscal.Indice = (indice + 1).ToString("D2").PadLeft(2, '0');
            totalizadorNaoFiscal.Descricao = nome.Trim();
            // int.Parse throws if the counter field is not plain digits after trimming.
            totalizadorNaoFiscal.Contador = int.Parse(contador.Trim());
            totalizadorNaoFiscal.Valor = ConvertTotalizadorNaoFiscalToValor(nome.Trim());

            return totalizadorNaoFiscal;
        }

        /// <summary>
        /// Looks up the value of a totalizer by its name. An empty name returns 0 without calling
        /// the device.
        /// </summary>
        private decimal ConvertTotalizadorNaoFiscalToValor(string a)
        {
            if (string.IsNullOrEmpty(a)) return 0;

            var sb = new StringBuilder();
            sb.Capacity = 14;

            var retorno = SwedaDeclaracoes.ECF_ValorTotalizadorNaoFiscalMFD(a, sb);
            TratarRetornoDoComandoEx(retorno);

            var b = sb.ToString().Trim();

            // The reply carries two implied decimals, so a comma is inserted before the last two
            // digits, as in "12345" becoming "123,45". The reply needs at least two characters for
            // the insert index to be valid.
            return b.Insert(b.Length - 2, ",").ToDecimal(2, 0);
        }

        public override void CarregarEspeciesPagamento()
        {
            // The query runs before the list is cleared. Entries are numbered from their position
            // in the split reply.
            var s = ConsultarEspePagamento();

            var total = s.Count();

            EspeciesPagamento.Clear();

            for (var i = 0; i < total; i++)
                EspeciesPagamento.Add(ConvertEspecie(i, s[i]));
        }

        private string[] ConsultarEspePagamento()
        {
            var sb = new StringBuilder();
            sb.Capacity = 919;

            var retorno = SwedaDeclaracoes.ECF_VerificaFormasPagamentoMFD(sb);
            TratarRetornoDoComandoEx(retorno);

            return sb.ToString().Split(new[] { FieldsSeparator() }).ToArray();
        }

        private EcfEspeciePagamento ConvertEspecie(int a, string b)
        {
            var especiePagamento = new EcfEspeciePagamento();
            especiePagamento.Id = a;
            // As with the totalizers, Id 0 becomes Indice "01".
            especiePagamento.Indice = (a + 1).ToString("D2").PadLeft(2, '0');
            // Each payment entry is fixed-width: name in columns 0-15, accumulated value in 16-29
            // with two implied decimals, and the linked-receipt flag at column 44, where 1 means a
            // linked receipt is allowed.
            especiePagamento.Descricao = b.Substring(0, 16).Trim();
            especiePagamento.PermiteVinculado = int.Parse(b.Substring(44, 1).Trim()) == 1;
            especiePagamento.Valor = b.Substring(16, 14).Trim().ToDecimal(2, 0);

            return especiePagamento;
        }

        public override void CarregarDadosSoftwareBasico()
        {
            var sb = new StringBuilder();
            sb.Capacity = 6;

            var retorno = SwedaDeclaracoes.ECF_VersaoFirmwareMFD(sb);
            TratarRetornoDoComandoEx(retorno);

            VersaoSoftwareBasico = sb.ToString().Trim();

            // The recording date is loaded right after the version, so one call refreshes both
            // software fields.
            CarregarDataHoraGravacaoSoftwareBasico();
        }

        private void CarregarDataHoraGravacaoSoftwareBasico()
        {
            var dataHoraUsuario = new StringBuilder();
            dataHoraUsuario.Capacity = 20;

            var dataHoraSoftwareBasico = new StringBuilder();
            dataHoraSoftwareBasico.Capacity = 20;

            var mfAdicional = new StringBuilder();
            mfAdicional.Capacity = 5;

            // The date is set only when the call returns 1; otherwise the previous value is kept
            // and no error is raised, unlike the calls checked by TratarRetornoDoComandoEx.
            if (SwedaDeclaracoes.ECF_DataHoraGravacaoUsuarioSWBasicoMFAdicional(dataHoraUsuario, dataHoraSoftwareBasico, mfAdicional) == 1)
                DataHoraSoftwareBasico = DateTime.Parse(dataHoraSoftwareBasico.ToString().Trim());
        }

        public override void CarregarMarca()
        {
            Marca = MarcaEcf.Sweda;
        }

        public override void CarregarModelo()
        {
            var marca = new StringBuilder();
            marca.Capacity = 15;

            var modelo = new StringBuilder();
            modelo.Capacity = 20;

            var tipo = new StringBuilder();
            tipo.Capacity = 7;

            // The device fills all three buffers, but only the model text is kept.
            var retorno = SwedaDeclaracoes.ECF_MarcaModeloTipoImpressoraMFD(marca, modelo, tipo);
            TratarRetornoDoComandoEx(retorno);

            Modelo = modelo.ToString().Trim();
        }

        public override void CarregarNumeroEcf()
        {
            var sb = new StringBuilder();
            sb.Capacity = 4;

            var retorno = SwedaDeclaracoes.ECF_NumeroCaixa(sb);
            TratarRetornoDoComandoEx(retorno);

            // A reply that is not numeric leaves i at 0, so NumeroEcf becomes 0 and no exception
            // is raised.
            int.TryParse(sb.ToString(), out var i);
            NumeroEcf = i;
        }

        public override void CarregarNumeroFabricacao()
        {
            var sb = new StringBuilder();
            sb.Capacity = 20;

            var retorno = SwedaDeclaracoes.ECF_NumeroSerieMFD(sb);

            TratarRetornoDoComandoEx(retorno);

            NumeroFabricacao = sb.ToString().Trim();

            // Loading the serial number also refreshes LetraMf from a second device query.
            CarregarMfAdicional();
        }

        private void CarregarMfAdicional()
        {
            var dataHoraUsuario = new StringBuilder();
            dataHoraUsuario.Capacity = 20;

            var dataHoraSoftwareBasico = new StringBuilder();
            dataHoraSoftwareBasico.Capacity = 20;

            var mfAdicional = new StringBuilder();
            mfAdicional.Capacity = 5;

            // This return code is not passed to TratarRetornoDoComandoEx, so a failed call never
            // raises an error here.
            var retorno = SwedaDeclaracoes.ECF_DataHoraGravacaoUsuarioSWBasicoMFAdicional(dataHoraUsuario, dataHoraSoftwareBasico, mfAdicional);

            // On success, LetraMf gets the one-character slice CopiarTexto(0, 1, true) of the
            // reply; any other return code gives an empty string.
            LetraMf = retorno == 1 ? mfAdicional.ToString().CopiarTexto(0, 1, true) : string.Empty;
        }

        public override void CarregarNumeroUsuario()
        {
            var sb = new StringBuilder();
            sb.Capacity = 4;

            var retorno = SwedaDeclaracoes.ECF_NumeroSubstituicoesProprietario(sb);
            TratarRetornoDoComandoEx(retorno);

            int.TryParse(sb.ToString(), out var i);
            NumeroUsuario = i;
        }

        public override void CarregarPermissaoDescontoIss()
        {
            // The flag is reset before the query, so it is never left holding an earlier value.
            PermiteDescontoIss = false;

            var flags = 0;
            var retorno = SwedaDeclaracoes.ECF_FlagsFiscais3MFD(ref flags);
            TratarRetornoDoComandoEx(retorno);

            // Bit value 16 carries the permission: flags 0x18 gives true and flags 0x08 gives
            // false.
            PermiteDescontoIss = ((flags & 16) > 0);
        }

        public override void CarregarRelatoriosGerenciais()
        {
            // Each field of the reply becomes one report, numbered by its zero-based position.
            var s = ConsultarRelatoriosGerenciais();

            var total = s.Count();

            RelatoriosGerenciais.Clear();

            for (var i = 0; i < total; i++)
                RelatoriosGerenciais.Add(obterItemRelatorioGerencial(i, s[i]));
        }

        private string[] ConsultarRelatoriosGerenciais()
        {
            var sb = new StringBuilder();
            sb.Capacity = 659;

            var retorno = SwedaDeclaracoes.ECF_VerificaRelatorioGerencialMFD(sb);
            TratarRetornoDoComandoEx(retorno);

            return sb.ToString().Split(new[] { FieldsSeparator() }).ToArray();
        }
    }
}
