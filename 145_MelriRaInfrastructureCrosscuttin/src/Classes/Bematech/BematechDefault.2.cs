/*
 * Reads fiscal printer data through the BematechDeclaracoes calls and turns the raw replies into
 * the base class's properties and lists. Most readers follow one path: allocate a StringBuilder
 * sized for the reply, call the device, pass the return code to TratarRetornoDoComando, then trim
 * or split the text on the comma from RetornarCaractereSeparador. Monetary replies arrive as digit
 * strings with no separator, so a comma is inserted before the last two digits before ToDecimal.
 * The Carregar overrides fill shared state (TotalizadoresNaoFiscais, EspeciesPagamento, Modelo,
 * NumeroEcf and others) and are the entry points that chain the private readers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    public partial class BematechDefault : EcfDefault
    {
        /// <summary>
        /// Maps a tax-rate code from the device to Tributacao; the match is exact and
        /// case-sensitive, and null or any unlisted code falls to Tributacao.Nenhum.
        /// </summary>
        protected Tributacao TratarTipoAliquota(string aliquota)
        {
            Tributacao resultado;

            //Verifica a primeira condição
            switch (aliquota)
            {
                case "S":
                    resultado = Tributacao.Iss;
                    break;
                case "II":
                    resultado = Tributacao.Isento;
                    break;
                case "I2":
                    resultado = Tributacao.Isento2;
                    break;
                case "FF":
                    resultado = Tributacao.Substituicao;
                    break;
                case "F2":
                    resultado = Tributacao.Substituicao2;
                    break;
                case "NSS":
                    resultado = Tributacao.NaoIncidenciaIss;
                    break;
                case "NS2":
                    resultado = Tributacao.NaoIncidenciaIss2;
                    break;
                case "FSS":
                    resultado = Tributacao.SubstituicaoIss;
                    break;
                case "FS2":
                    resultado = Tributacao.SubstituicaoIss2;
                    break;
                case "IS2":
                    resultado = Tributacao.IsentoIss2;
                    break;
                case "ISS":
                    resultado = Tributacao.IsentoIss;
                    break;
                case "NN":
                    resultado = Tributacao.NaoIncidencia;
                    break;
                case "N2":
                    resultado = Tributacao.NaoIncidencia2;
                    break;
                default:
                    resultado = Tributacao.Nenhum;
                    break;
            }

            return resultado;
        }

        /// <summary>
        /// True when the index, formatted with ToStringLeftZero(2), appears verbatim in the list of
        /// ISS rate indices, so the list entries must use that same format.
        /// </summary>
        public Boolean VerificarAliquotaDeIss(Int32 indiceListaAliquotas, IEnumerable<String> listaIndicesAliquotasIss)
        {
            return listaIndicesAliquotasIss.Contains(indiceListaAliquotas.ToStringLeftZero(2));
        }

        /// <summary>
        /// Splits the first 224 characters into 16 fixed chunks of 14 digits; the reply must hold
        /// at least 224 characters or indexing throws.
        /// </summary>
        private Decimal[] TratarRetornoAliquotas(String retorno)
        {
            Decimal[] resultado = new Decimal[16];
            int posicao = 0;
            String valor = string.Empty;

            for (int i = 0; i < 224; i++)
            {
                valor += retorno[i].ToString();

                posicao++;
                // A chunk closes at i = 13, 27 and so on, and i / 14 gives its slot: 13/14 = 0,
                // 27/14 = 1, up to 223/14 = 15.
                if (posicao == 14)
                {
                    // For example, "00000000001250" becomes "000000000012,50" before ToDecimal.
                    resultado[i / 14] = valor.Insert(valor.Length - 2, ",").ToDecimal();
                    posicao = 0;
                    valor = string.Empty;
                }
            }
            return resultado;
        }

        public String[] RetornarTotalizadoresParciais()
        {
            var retorno = new StringBuilder(889);
            var retornoCodigo = BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresParciaisMFD(retorno);
            TratarRetornoDoComando(retornoCodigo);
            return retorno.ToString().Split(RetornarCaractereSeparador()).ToArray();
        }

        public string[] RetornarIndiceAliquotasIss()
        {
            var retorno = new StringBuilder(48);
            var retornoCodigo = BematechDeclaracoes.Bematech_FI_VerificaIndiceAliquotasIss(retorno);
            TratarRetornoDoComando(retornoCodigo);
            return retorno.ToString().Split(RetornarCaractereSeparador()).ToArray();
        }

        private String[] VerificarAliquotas()
        {
            var retorno = new StringBuilder(79);
            var retornoCodigo = BematechDeclaracoes.Bematech_FI_RetornoAliquotas(retorno);
            TratarRetornoDoComando(retornoCodigo);
            return retorno.ToString().Split(RetornarCaractereSeparador()).ToArray();
        }

        public Char RetornarCaractereSeparador()
        {
            return ',';
        }

        /// <summary>
        /// Clears the list first so reloading never duplicates entries. The loop runs over all 30
        /// name slots, so the counters reply must have at least 30 entries to avoid an index error.
        /// </summary>
        public override void CarregarTotalizadoresNaoFiscais()
        {
            TotalizadoresNaoFiscais.Clear();

            String[] listaNomesTotalizadoresNaoFiscais = VerificarTotalizadoresNaoFiscaisMFD();
            String[] listaContadoresTotalizadoresNaoFiscais = RetornarContadoresTotalizadoresNaoFiscais();
            Int32 maximo = listaNomesTotalizadoresNaoFiscais.Count();

            for (int i = 0; i < maximo; i++)
                TotalizadoresNaoFiscais.Add(GerarTotalizadorNaoFiscal(i, listaNomesTotalizadoresNaoFiscais[i], listaContadoresTotalizadoresNaoFiscais[i]));
        }

        /// <summary>
        /// Returns exactly 30 slots and always puts the reply's last two fields at slots 28 and 29.
        /// The earlier fields fill from slot 0, and any slots between stay null. With 10 fields,
        /// slots 0–7 hold fields 0–7, slots 8–27 are null, and 28–29 hold fields 8–9. The reply
        /// needs at least two fields.
        /// </summary>
        private String[] VerificarTotalizadoresNaoFiscaisMFD()
        {
            var retorno = new StringBuilder(599);
            var retornoCodigo = BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresNaoFiscaisMFD(retorno);
            TratarRetornoDoComando(retornoCodigo);

            var totalizadoresNaoFiscaisPersonalizados = new string[30];
            var totalizadoresNaoFiscais = retorno.ToString().Split(RetornarCaractereSeparador()).ToArray();

            for (int i = 0; i < totalizadoresNaoFiscais.Length - 2; i++)
                totalizadoresNaoFiscaisPersonalizados[i] = totalizadoresNaoFiscais[i];

            totalizadoresNaoFiscaisPersonalizados[28] = totalizadoresNaoFiscais[totalizadoresNaoFiscais.Length - 2];
            totalizadoresNaoFiscaisPersonalizados[29] = totalizadoresNaoFiscais[totalizadoresNaoFiscais.Length - 1];
            return totalizadoresNaoFiscaisPersonalizados;
        }

        public String[] RetornarContadoresTotalizadoresNaoFiscais()
        {
            var retorno = new StringBuilder(149);
            var retornoCodigo = BematechDeclaracoes.Bematech_FI_ContadoresTotalizadoresNaoFiscaisMFD(retorno);
            TratarRetornoDoComando(retornoCodigo);
            return retorno.ToString().Split(RetornarCaractereSeparador()).ToArray();
        }

        /// <summary>
        /// A null or blank name returns zero without calling the device. This is how the null slots
        /// from VerificarTotalizadoresNaoFiscaisMFD end up with no value.
        /// </summary>
        public Decimal RetornarValorDoTotalizadorNaoFiscal(String totalizador)
        {
            StringBuilder retorno = null;

            if (!String.IsNullOrWhiteSpace(totalizador))
            {
                var valorLevado = new StringBuilder(14);
                retorno = valorLevado;

                var retornoCodigo = BematechDeclaracoes.Bematech_FI_ValorTotalizadorNaoFiscalMFD(totalizador, retorno);
                TratarRetornoDoComando(retornoCodigo);
            }
            else
                return Decimal.Zero;

            string decimaisAdicionados = retorno.ToString().Trim();
            // Trimmed reply "12345" becomes "123,45".
            return decimaisAdicionados.Insert(decimaisAdicionados.Length - 2, ",").ToDecimal();
        }

        /// <summary>
        /// Id is zero-based and Indice is the one-based position. A counter that fails to parse
        /// becomes 0. Each non-blank name costs one more device call to read its value.
        /// </summary>
        private EcfComprovanteNaoFiscal GerarTotalizadorNaoFiscal(int index, string totalizador, string contador)
        {
            int contadorReferencia;
            int.TryParse(contador, out contadorReferencia);

            var totalizadorNaoFiscal = new EcfComprovanteNaoFiscal();
            totalizadorNaoFiscal.Id = index;
            totalizadorNaoFiscal.Indice = (index + 1).ToStringLeftZero(2);
            // Null names, which come from unfilled slots, become an empty description rather than
            // throwing.
            totalizadorNaoFiscal.Descricao = totalizador == null ? string.Empty : totalizador.Trim();
            totalizadorNaoFiscal.Contador = contadorReferencia;
            totalizadorNaoFiscal.Valor = RetornarValorDoTotalizadorNaoFiscal(totalizador == null ? null : totalizador.Trim());
            return totalizadorNaoFiscal;
        }

        /// <summary>
        /// Blank records are skipped but i still advances, so each remaining method keeps its
        /// device position in Id and Indice.
        /// </summary>
        public override void CarregarEspeciesPagamento()
        {
            String[] especiesPagamentoAux = VerificarFormasPagamentoMFD();
            Int32 maximo = especiesPagamentoAux.Count();

            EspeciesPagamento.Clear();

            for (int i = 0; i < maximo; i++)
            {
                if (String.IsNullOrWhiteSpace(especiesPagamentoAux[i]))
                    continue;

                EspeciesPagamento.Add(GerarEspeciePagamento(i, especiesPagamentoAux[i]));
            }
        }

        private String[] VerificarFormasPagamentoMFD()
        {
            var retorno = new StringBuilder(919);
            var retornoCodigo = BematechDeclaracoes.Bematech_FI_VerificaFormasPagamentoMFD(retorno);
            TratarRetornoDoComando(retornoCodigo);

            return retorno.ToString().Split(RetornarCaractereSeparador()).ToArray();
        }

        /// <summary>
        /// Cuts fields from fixed positions of the raw record: CopiarTexto(0, 16) gives the
        /// description, CopiarTexto(16, 14) gives the amount and CopiarTexto(44, 1) gives the flag.
        /// </summary>
        private EcfEspeciePagamento GerarEspeciePagamento(int index, string descricao)
        {
            string valorCortado = descricao.CopiarTexto(16, 14);
            int tipoEspecie;
            int.TryParse(descricao.CopiarTexto(44, 1), out tipoEspecie);

            var especiePagamento = new EcfEspeciePagamento();
            especiePagamento.Id = index;
            especiePagamento.Indice = (index + 1).ToStringLeftZero(2);
            especiePagamento.Descricao = descricao.CopiarTexto(0, 16);
            // A flag of 1 lets the method take a linked receipt; anything else, or an unparsable
            // flag, counts as false.
            especiePagamento.PermiteVinculado = tipoEspecie == 1;
            // The 14-character amount gets its comma before the last two characters, like the
            // other monetary readers.
            especiePagamento.Valor = valorCortado.Insert(valorCortado.Length - 2, ",").ToDecimal();
            return especiePagamento;
        }

        /// <summary>
        /// Firmware version comes first; the modification date is then read by a separate call
        /// whose failure does not stop this method.
        /// </summary>
        public override void CarregarDadosSoftwareBasico()
        {
            StringBuilder retorno = null;
            Int32 retornoCodigo;

            //Carrega a versão do firmware
            retorno = new StringBuilder(6);
            retornoCodigo = BematechDeclaracoes.Bematech_FI_VersaoFirmwareMFD(retorno);

            TratarRetornoDoComando(retornoCodigo);
            VersaoSoftwareBasico = retorno.ToString().Trim();

            //Carrega da data da última modificação
            CarregarDataUltimaModificacao();
        }

        /// <summary>
        /// A return code other than 1 returns early and leaves DataHoraSoftwareBasico unchanged.
        /// </summary>
        private void CarregarDataUltimaModificacao()
        {
            StringBuilder data = new StringBuilder(20);
            StringBuilder hora = new StringBuilder(20);
            StringBuilder reservado = new StringBuilder(2);

            var retornoCodigo = BematechDeclaracoes.Bematech_FI_DataHoraGravacaoUsuarioSWBasicoMFAdicional(data, hora, reservado);
            if (retornoCodigo != 1)
                return;

            try
            {
                // Only the text returned in hora is parsed, using the current culture. A parse
                // error is swallowed, so the property keeps its previous value.
                DataHoraSoftwareBasico = DateTime.Parse(hora.ToString().Trim());
            }
            catch
            {
            }
        }

        public override void CarregarMarca()
        {
            Marca = Crosscutting.Enum.MarcaEcf.Bematech;
        }

        public override void CarregarModelo()
        {
            StringBuilder retorno;
            Int32 retornoCodigo;

            retorno = new StringBuilder(10);
            retornoCodigo = BematechDeclaracoes.Bematech_FI_ModeloImpressora(retorno);

            TratarRetornoDoComando(retornoCodigo);
            Modelo = retorno.ToString().Trim();
        }

        public override void CarregarNumeroEcf()
        {
            String valorLevado;
            Int32 retornoCodigo, numeroCaixa;

            // The four-space string is passed by ref so the call can return the number in it.
            valorLevado = new String(' ', 4);

            //Pega o número da caixa
            retornoCodigo = BematechDeclaracoes.Bematech_FI_NumeroCaixa(ref valorLevado);

            TratarRetornoDoComando(retornoCodigo);

            // A reply that does not parse leaves numeroCaixa at 0, so NumeroEcf becomes 0.
            int.TryParse(valorLevado, out numeroCaixa);
            NumeroEcf = numeroCaixa;
        }

        public override void CarregarNumeroFabricacao()
        {
            StringBuilder retorno;
            Int32 retornoCodigo;

            retorno = new StringBuilder(20);
            retornoCodigo = BematechDeclaracoes.Bematech_FI_NumeroSerieMFD(retorno);

            TratarRetornoDoComando(retornoCodigo);
            NumeroFabricacao = retorno.ToString().Trim();

            // Reading the serial number also refreshes LetraMf, so callers that need LetraMf must
            // call this method.
            CarregarDataHoraSwBasico();
        }

        /// <summary>
        /// Repeats the same date/time call as CarregarDataUltimaModificacao but uses only the
        /// reserved buffer.
        /// </summary>
        private void CarregarDataHoraSwBasico()
        {
            StringBuilder data = new StringBuilder(20);
            StringBuilder hora = new StringBuilder(20);
            StringBuilder reservado = new StringBuilder(2);

            var retornoCodigo = BematechDeclaracoes.Bematech_FI_DataHoraGravacaoUsuarioSWBasicoMFAdicional(data, hora, reservado);
            // On return code 1, LetraMf takes the first character of the reserved buffer; on any
            // other code it is set to empty.
            LetraMf = retornoCodigo == 1 ? reservado.ToString().CopiarTexto(0, 1) : String.Empty;
        }
    }
}
