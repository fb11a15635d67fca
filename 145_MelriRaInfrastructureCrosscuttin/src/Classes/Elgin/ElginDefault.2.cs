/*
 * Reads the fiscal printer's registers through ElginDeclaracoes and fills the inherited properties
 * and lists: non-fiscal totalizers, payment types, management reports, firmware version and date,
 * model, numbers and serial. Each read sends its return code to TratarRetornoDoComando before the
 * text it wrote is parsed. Several reads retry up to three times while the code is -5. List
 * answers are split with CaracterSeparacao() and, for totalizers and payment types, cut into
 * fixed-width fields. Each Carregar method clears its target list before rebuilding it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    public partial class ElginDefault : EcfDefault
    {
        /// <summary>
        /// NoInlining, used on each method here, keeps every method as its own stack frame, so log
        /// entries and stack traces name it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] Elgin_VerificaTotalizadoresParciaisMFD()
        {
            var stkDados = new StringBuilder { Capacity = 889 };

            // Seeding the code with -5 makes the loop run at least once.
            int intRetorno = -5, intTentativa = 1;

            // Codes -5, -5, 1 give three calls that end with 1. Three -5 answers leave
            // intTentativa at 4, and the last -5 still goes to TratarRetornoDoComando.
            while (intRetorno == -5 && intTentativa <= 3)
            {
                intRetorno = ElginDeclaracoes.Elgin_VerificaTotalizadoresParciaisMFD(stkDados);
                LoggerFactory.CreateLog().Debug(string.Format("Elgin_VerificaTotalizadoresParciaisMFD - Tentativa #{0} - Retorno: {1}", intTentativa, intRetorno));
                intTentativa++;
            }

            this.TratarRetornoDoComando(intRetorno);

            // One array element per field between separators, in the order the printer wrote them.
            return stkDados.ToString().Split(CaracterSeparacao()).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] Elgin_VerificaIndiceAliquotasIss()
        {
            var stkDados = new StringBuilder { Capacity = 48 };

            int intRetorno = -5, intTentativa = 1;

            while (intRetorno == -5 && intTentativa <= 3)
            {
                intRetorno = ElginDeclaracoes.Elgin_VerificaIndiceAliquotasIss(stkDados);
                LoggerFactory.CreateLog().Debug(string.Format("Elgin_VerificaIndiceAliquotasIss - Tentativa #{0} - Retorno: {1}", intTentativa, intRetorno));
                intTentativa++;
            }

            this.TratarRetornoDoComando(intRetorno);

            return stkDados.ToString().Split(CaracterSeparacao()).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] Elgin_RetornoAliquotas()
        {
            // Same retry-and-split pattern as the two readers above, with room for 79 characters.
            var stkDados = new StringBuilder { Capacity = 79 };

            int intRetorno = -5, intTentativa = 1;

            while (intRetorno == -5 && intTentativa <= 3)
            {
                intRetorno = ElginDeclaracoes.Elgin_RetornoAliquotas(stkDados);
                LoggerFactory.CreateLog().Debug(string.Format("Elgin_RetornoAliquotas - Tentativa #{0} - Retorno: {1}", intTentativa, intRetorno));
                intTentativa++;
            }

            this.TratarRetornoDoComando(intRetorno);

            return stkDados.ToString().Split(CaracterSeparacao()).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarTotalizadoresNaoFiscais()
        {
            string[] straTotNF, straValues;

            // Clearing first keeps entries from an earlier load from mixing with the new ones.
            TotalizadoresNaoFiscais.Clear();

            // Two calls give the descriptions and their counters as matching lists, paired by
            // position.
            straTotNF = this.Elgin_VerificaTotalizadoresNaoFiscaisMFD();
            straValues = this.Elgin_ContadoresTotalizadoresNaoFiscaisMFD();

            // Only positions present in both lists are used. With 20 descriptions and 18 counters,
            // 18 totalizers are built.
            var intQuantidade = straTotNF.Count() >= straValues.Count() ? straValues.Count() : straTotNF.Count();

            for (var i = 0; i < intQuantidade; i++)
            {
                TotalizadoresNaoFiscais.Add(this.MontarTotalizadorNaoFiscal(i, straTotNF[i], straValues[i]));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] Elgin_VerificaTotalizadoresNaoFiscaisMFD()
        {
            // Unlike the readers above, this call is not retried when it returns -5.
            var stkDados = new StringBuilder { Capacity = 285 };
            var intRetorno = ElginDeclaracoes.Elgin_VerificaTotalizadoresNaoFiscaisMFD(stkDados);
            this.TratarRetornoDoComando(intRetorno);

            return stkDados.ToString().Split(CaracterSeparacao()).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] Elgin_ContadoresTotalizadoresNaoFiscaisMFD()
        {
            var stkDados = new StringBuilder(149);
            var intRetorno = ElginDeclaracoes.Elgin_ContadoresTotalizadoresNaoFiscaisMFD(stkDados);
            this.TratarRetornoDoComando(intRetorno);

            return stkDados.ToString().Split(CaracterSeparacao()).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EcfComprovanteNaoFiscal MontarTotalizadorNaoFiscal(int index, string ifrm_Estr_Totalizador_NF, string ifrm_Valor_Totalizador)
        {
            var totalizador = new EcfComprovanteNaoFiscal();
            totalizador.Id = index;
            // The position becomes a two-digit index, so 3 gives "03", which is also the key used
            // to query the amount.
            totalizador.Indice = index.ToString("d2");
            totalizador.Descricao = ifrm_Estr_Totalizador_NF.Trim();
            // The counter text has to be an integer once trimmed; Convert.ToInt32 throws
            // otherwise.
            totalizador.Contador = Convert.ToInt32(ifrm_Valor_Totalizador.Trim());
            // A blank description makes the amount zero without querying the printer.
            totalizador.Valor = this.Elgin_ValorTotalizadorNaoFiscal(ifrm_Estr_Totalizador_NF.Trim(), index.ToString("d2"));

            return totalizador;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal Elgin_ValorTotalizadorNaoFiscal(string ifrm_Valor_Totalizador, string ifrm_Indice_Totalizador_NF)
        {
            var stkDado = new StringBuilder { Capacity = 14 };

            int retorno;

            // Empty or null input means an unused slot, so no device call is made.
            if (string.IsNullOrEmpty(ifrm_Valor_Totalizador))
            {
                return decimal.Zero;
            }

            retorno = ElginDeclaracoes.Elgin_ValorTotalizadorNaoFiscalMFD(ifrm_Indice_Totalizador_NF, stkDado);

            this.TratarRetornoDoComando(retorno);

            // The printer gives the amount as digits with two implied decimal places.
            var valor = stkDado.ToString().Trim();
            // A comma goes before the last two digits, so "1250" becomes "12,50" before the
            // ToDecimal extension converts it.
            return valor.Insert(valor.Length - 2, ",").ToDecimal(2, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarEspeciesPagamento()
        {
            string[] straEspecies;

            int intCountStraEspecies, index;

            // Each element is one fixed-width record per payment type, parsed in
            // IMontarEspeciePagamento.
            straEspecies = this.Elgin_VerificaFormasPagamentoMFD();
            intCountStraEspecies = straEspecies.Count();

            EspeciesPagamento.Clear();

            for (index = 0; index < intCountStraEspecies; index++)
            {
                // The list position is passed along and becomes both the Id and the basis of
                // Indice.
                EspeciesPagamento.Add(this.IMontarEspeciePagamento(index, straEspecies[index]));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] Elgin_VerificaFormasPagamentoMFD()
        {
            var stkDados = new StringBuilder { Capacity = 3016 };
            var intRetorno = ElginDeclaracoes.Elgin_VerificaFormasPagamentoMFD(stkDados);
            this.TratarRetornoDoComando(intRetorno);

            return stkDados.ToString().Split(CaracterSeparacao()).ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private EcfEspeciePagamento IMontarEspeciePagamento(int index, string ifrm_Estr_Especie)
        {
            // Record layout: characters 0–15 hold the description, 16–29 the accumulated amount,
            // and character 44 a flag.
            var ifrm_Estr_Especie1 = ifrm_Estr_Especie.Substring(0, 16).Trim();
            var ifrm_Estr_Especie2 = ifrm_Estr_Especie.Substring(16, 14).Trim();

            var especiePagamento = new EcfEspeciePagamento();
            especiePagamento.Id = index;
            especiePagamento.Indice = RetornarIndicePagamento(index, ifrm_Estr_Especie1);
            especiePagamento.Descricao = ifrm_Estr_Especie1;
            // A flag digit of 1 marks the payment type as allowing a linked receipt; any other
            // digit clears it.
            especiePagamento.PermiteVinculado = (Convert.ToInt32(ifrm_Estr_Especie.Substring(44, 1).Trim()) == 1);
            // Same implied-decimal conversion as for totalizers: "00000000001500" becomes
            // "000000000015,00".
            especiePagamento.Valor = ifrm_Estr_Especie2.Insert(ifrm_Estr_Especie2.Length - 2, ",").ToDecimal(2, 0);

            return especiePagamento;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RetornarIndicePagamento(int index, object o)
        {
            // Only an exact, case-sensitive "dinheiro" gets "-2". Any other description gets its
            // position minus one in two digits, so index 3 gives "02" and index 0 gives "-01".
            return string.Equals(o.ToString(), "dinheiro") == false ? (index - 1).ToString("d2") : "-2";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarDadosSoftwareBasico()
        {
            // Eight characters are set aside for the firmware version the printer writes back.
            var stkData = new StringBuilder(8);

            int intRetorno = -5, intTentativa = 1;

            while (intRetorno == -5 && intTentativa <= 3)
            {
                intRetorno = ElginDeclaracoes.Elgin_VersaoFirmware(stkData);
                LoggerFactory.CreateLog().Debug(string.Format("Elgin_VersaoFirmware - Tentativa #{0} - Retorno: {1}", intTentativa, intRetorno));
                intTentativa++;
            }

            // Only the last code is checked, after success or after the third attempt.
            this.TratarRetornoDoComando(intRetorno);

            VersaoSoftwareBasico = stkData.ToString().Trim();

            // The firmware date and time are read right after the version, so one call loads both
            // properties.
            this.Elgin_DataHoraSoftwareBasico();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Elgin_DataHoraSoftwareBasico()
        {
            // Date and time each come back as six digits, matching the ddMMyy and HHmmss parts
            // parsed below.
            var straData = new StringBuilder(6);
            var stkHora = new StringBuilder(6);

            int intRetorno = -5, intTentativa = 1;

            while (intRetorno == -5 && intTentativa <= 3)
            {
                intRetorno = ElginDeclaracoes.Elgin_DataHoraSoftwareBasico(straData, stkHora);
                LoggerFactory.CreateLog().Debug(string.Format("Elgin_DataHoraSoftwareBasico - Tentativa #{0} - Retorno: {1}", intTentativa, intRetorno));
                intTentativa++;
            }

            this.TratarRetornoDoComando(intRetorno);

            // The date is set only when both parts came back; otherwise the previous
            // DataHoraSoftwareBasico is kept. For example, "150321" and "143000" combine to
            // "150321 143000", which parses with "ddMMyy HHmmss" as 15 March 2021 at 14:30:00.
            if (!string.IsNullOrEmpty(straData.ToString()) && !string.IsNullOrEmpty(stkHora.ToString()))
            {
                DataHoraSoftwareBasico = DateTime.ParseExact(string.Format("{0} {1}", straData, stkHora), "ddMMyy HHmmss",
                    CultureInfo.InvariantCulture);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarMarca()
        {
            // The brand is fixed for this class and needs no device call.
            Marca = MarcaEcf.Elgin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarModelo()
        {
            var stkDados = new StringBuilder(20);
            var intRetorno = ElginDeclaracoes.Elgin_ModeloImpressora(stkDados);
            this.TratarRetornoDoComando(intRetorno);

            // Trimming removes padding around the model name.
            Modelo = stkDados.ToString().Trim();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarNumeroEcf()
        {
            var stkDados = new StringBuilder(4);
            var intRetorno = ElginDeclaracoes.Elgin_NumeroCaixa(stkDados);
            this.TratarRetornoDoComando(intRetorno);

            // When the text is not an integer, TryParse leaves intCaixa at 0, so NumeroEcf becomes
            // 0 instead of an exception being thrown.
            int.TryParse(stkDados.ToString(), out var intCaixa);
            NumeroEcf = intCaixa;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarNumeroFabricacao()
        {
            // The buffer holds 21 characters. The first 20 are read as the manufacturing number and
            // the one at offset 20 as the letter of the additional fiscal memory.
            var stkDado = new StringBuilder { Capacity = 21 };

            // A single call returns both values, read below at fixed offsets.
            var intRetorno = ElginDeclaracoes.Elgin_NumeroSerie(stkDado);

            this.TratarRetornoDoComando(intRetorno);

            NumeroFabricacao = stkDado.ToString().CopiarTexto(0, 20, true);
            LetraMf = stkDado.ToString().CopiarTexto(20, 1, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarNumeroUsuario()
        {
            var stkSubstituicao = new StringBuilder { Capacity = 4 };

            int NumeroSubstituicao;

            int intRetorno = ElginDeclaracoes.Elgin_NumeroSubstituicoesProprietario(stkSubstituicao);

            this.TratarRetornoDoComando(intRetorno);

            // The count of owner substitutions, read as an integer by the ToInt extension, is what
            // this class reports as the user number.
            NumeroSubstituicao = stkSubstituicao.ToString().ToInt();
            NumeroUsuario = NumeroSubstituicao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarPermissaoDescontoIss()
        {
            // Set to a constant without asking the printer.
            PermiteDescontoIss = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarRelatoriosGerenciais()
        {
            string[] straValues;

            int intCountStraValues, index;

            straValues = this.Elgin_VerificaRelatorioGerencialMFD();
            intCountStraValues = straValues.Count();

            // Cleared after the read, so the old list stays as it was until the new data has come
            // back.
            RelatoriosGerenciais.Clear();

            for (index = 0; index < intCountStraValues; index++)
            {
                // Each split element becomes one report, with its list position as the index.
                RelatoriosGerenciais.Add(this.GerarRelatorioGerencial(index, straValues[index]));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] Elgin_VerificaRelatorioGerencialMFD()
        {
            // Not retried on -5, unlike the firmware and aliquota reads.
            var stkDados = new StringBuilder { Capacity = 659 };
            var intRetorno = ElginDeclaracoes.Elgin_VerificaRelatorioGerencialMFD(stkDados);
            this.TratarRetornoDoComando(intRetorno);

            // Split already returns an array, so no ToArray call is needed.
            return stkDados.ToString().Split(CaracterSeparacao());
        }
    }
}
