using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public partial class ZpmBase : EcfDefault
    {
        private int _indiceAliquotaPartirDaQualTotalizadorDeImpostoEhZerado;
        private IEcfConsumidor _consumidorCpfNota;
        private readonly string[] _registradoresImpostos = { "TF1", "TI1", "TN1", "SFS1", "SIS1", "SNS1" };

        /// <summary>
        /// The channel DLLG2_IniciaDriver opened, which every later library call names.
        /// </summary>
        private int _canal;
        private Registradores _ultimoRegistradorConsultado;

        private readonly Dictionary<int, string> _parametrosEcf = new Dictionary<int, string>();

        #region Metodos para utilizar em todas as impressoras

        /// <summary>
        ///     Contador de Cupom Fiscal
        /// </summary>
        public override int Ccf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.Ccf)); }
        }

        /// <summary>
        ///     Contador de Cupom Fiscal Cancelado
        /// </summary>
        public override int Ccd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.Ccd)); }
        }

        /// <summary>
        ///     Contador de Ordem de Operação
        /// </summary>
        public override int Coo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.Coo)); }
        }

        /// <summary>
        ///     Contador de Reinício de Operação
        /// </summary>
        public override int Cro
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.Cro)); }
        }

        /// <summary>
        ///     Contador de Redução Z
        /// </summary>
        public override int Crz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.Crz)); }
        }

        /// <summary>
        ///     Data de abertura do movimento da impressora
        /// </summary>
        public override DateTime DataMovimento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The register comes back as day, month and year digits. Slashes are stripped and
                // the value is left-padded to eight digits, so it always reads as ddMMyyyy for the
                // Substring calls below.
                var retorno = Convert.ToString(ObterRegistradorDoEcf(Registradores.DataAbertura)).Replace("/", "").PadLeft(8, '0');

                // An all-zero date means no day is open yet. In that case the current local date
                // is used instead of building an invalid DateTime.
                return retorno == ("0").PadLeft(8, '0')
                    ? DateTime.Now.Date
                    : new DateTime(Convert.ToInt32(retorno.Substring(4, 4)),
                        Convert.ToInt32(retorno.Substring(2, 2)),
                        Convert.ToInt32(retorno.Substring(0, 2)));
            }
        }

        /// <summary>
        ///     Grande Total de Venda
        /// </summary>
        public override decimal GrandeTotal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.GrandeTotal)) / 100; }
        }

        /// <summary>
        ///     Contador Geral Não Fiscal
        /// </summary>
        public override int Gnf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.Gnf)); }
        }

        /// <summary>
        ///     Contador Geral de Relatório Gerencial
        /// </summary>
        public override int Grg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.Grg)); }
        }

        /// <summary>
        ///     Número do Último Item do Cupom Emitido
        /// </summary>
        public override int NumeroUltimoItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToInt32(ObterRegistradorDoEcf(Registradores.ContadorDocUltimoItemVendido)); }
        }

        /// <summary>
        ///     Saldo da venda na tela
        /// </summary>
        public override decimal Saldo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return decimal.Zero; }
        }

        /// <summary>
        ///     Subtotal da venda até o momento
        /// </summary>
        public override decimal Subtotal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDocLiquido)) / 100; }
        }

        /// <summary>
        ///     Total de troco do documento atual
        /// </summary>
        public override decimal TrocoDocumentoAtual
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDocTroco)) / 100; }
        }
        #endregion

        #region Valor Acumulado (do dia)

        /// <summary>
        ///     Acumulador de Acréscimo
        /// </summary>
        public override decimal ValorAcrescimosIcms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaAcrescimos)) / 100; }
        }

        /// <summary>
        ///     Acumulador de Acréscimo de ISS (Serviço)
        /// </summary>
        public override decimal ValorAcrescimosIss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return decimal.Zero; }
        }

        /// <summary>
        ///     Acumulador geral de Acréscimos Não Sujeitos ao ICMS (Incluídos ou não em NF)
        /// </summary>
        public override decimal ValorAcrescimosNf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaAcrescimosNaoFiscais)) / 100; }
        }

        /// <summary>
        ///     Acumulador de Cancelamentos de ICMS
        /// </summary>
        public override decimal ValorCancelamentosIcms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaCancelamentosIcms)) / 100; }
        }

        /// <summary>
        ///     Acumulador de Cancelamentos de ISS
        /// </summary>
        public override decimal ValorCancelamentosIss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaCancelamentosIssqn)) / 100; }
        }

        /// <summary>
        ///     Acumulador geral de Cancelamentos Não Sujeitos ao ICMS (Incluídos ou não em NF)
        /// </summary>
        public override decimal ValorCancelamentosNf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaCancelamentosNaoFiscais)) / 100; }
        }

        /// <summary>
        ///     Acumulador de Desconto
        /// </summary>
        public override decimal ValorDescontosIcms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaDescontos)) / 100; }
        }

        /// <summary>
        ///     Acumulador de Desconto de ISS (Serviço)
        /// </summary>
        public override decimal ValorDescontosIss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return decimal.Zero; }
        }

        /// <summary>
        ///     Acumulador geral de Descontos Não Sujeitos ao ICMS (Incluídos ou não em NF)
        /// </summary>
        public override decimal ValorDescontosNf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaDescontosNaoFiscais)) / 100; }
        }

        /// <summary>
        ///     Acumulador do valor líquido do último item vendido sujeito ao ICMS
        /// </summary>
        public override decimal ValorLiquidoItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return decimal.Zero; }
        }

        /// <summary>
        ///     Acumulador de Venda Bruta Diária
        /// </summary>
        public override decimal VendaBruta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaVendaBruta)) / 100; }
        }
        #endregion
        #region Configurações

        /// <summary>
        ///     Verifica se as dlls estão instaladas
        /// </summary>
        public override bool DllsInstaladas
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return VerificarDllInstalada("DLLG2.dll"); }
        }
        #endregion
        #region Metodos Utilidades da Impressora

        /// <summary>
        ///     Carrega as alíquotas da impressora
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarAliquotas()
        {
            // Both arrays are read before the list is cleared, so an exception while reading
            // leaves the previous Aliquotas untouched.
            var tiposImpostos = LerAliquotasSuportadas();
            var totalizadoresParciais = LerTotalizadoresParciais(tiposImpostos);
            var totalImpostos = tiposImpostos.Length;

            Aliquotas.Clear();
            for (var indice = 0; indice < totalImpostos; indice++)
            {
                // Rates and daily totals are paired only by position. Slot n of the totals must
                // belong to slot n of the types, both for the 16 programmable slots and for the
                // fixed registers appended after them.
                Aliquotas.Add(PreencherImposto(indice, tiposImpostos[indice], totalizadoresParciais[indice]));
            }
        }

        /// <summary>
        ///     Lê as aliquotas suportadas pela impressora
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] LerAliquotasSuportadas()
        {
            var impostos = new List<string>();

            // The printer exposes up to 16 programmable rate slots, numbered 0 to 15. Each slot
            // needs its own parameter set, so the parameters are cleared on every pass.
            for (var indiceAliquotaAtual = 0; indiceAliquotaAtual < 16; indiceAliquotaAtual++)
            {
                var impostoAtual = string.Empty;
                LimparParametrosDoEcf();
                AdicionarParametro("CodAliquotaProgramavel", indiceAliquotaAtual);
                try
                {
                    foreach (var aliquota in ExecutarComandoNoEcf("LeAliquota"))
                    {
                        if (aliquota.Key == "AliquotaICMS")
                        {
                            // Y and N are mapped to T and S. This is the leading type letter that
                            // later drives the taxation type and the 5-character rate parsing.
                            impostoAtual = impostoAtual + aliquota.Value.Replace("Y", "T").Replace("N", "S");
                        }
                        else if (aliquota.Key == "PercentualAliquota")
                        {
                            // The percentage is padded and its comma is dropped, so "7,00" becomes
                            // "07,00" and then "0700". Together with the type letter this gives
                            // "T0700". The result only has the five-character shape when
                            // AliquotaICMS is seen before PercentualAliquota.
                            impostoAtual = impostoAtual + aliquota.Value.PadLeft(5, '0').Replace(",", "");
                        }
                    }
                }
                catch (Exception)
                {
                    // The first failing slot ends the scan. That slot and every later one up to 15
                    // are filled with "T0000", so the list still holds exactly 16 programmable
                    // entries.
                    impostoAtual = "T0000";
                    for (var i = indiceAliquotaAtual; i < 16; i++)
                    {
                        impostos.Add(impostoAtual);
                    }
                    break; //quando o ecf não suporta o registrador de alicotas ele envia aliquotas todas zeradas para iterar
                }
                impostos.Add(impostoAtual);
            }

            // The fixed registers go after the 16 programmable slots. Their order must match the
            // six daily totals appended in LerTotalizadoresParciais.
            impostos.AddRange(_registradoresImpostos);
            return impostos.ToArray();
        }

        /// <summary>
        ///     Lê os totalizadores parciais de cada imposto
        /// </summary>
        /// <param name="registradoresImpostos">Registradores de impostos utilizados na leitura dos totalizadores parciais</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal[] LerTotalizadoresParciais(string[] registradoresImpostos)
        {
            var quantidadeTotalizadores = registradoresImpostos.Count(item => item.Substring(0, 1) != "I" && item.Substring(0, 1) != "S");
            var totalizadoresImposto = new List<decimal>();

            for (var indiceTotalizador = 0; indiceTotalizador < quantidadeTotalizadores; indiceTotalizador++)
            {
                try
                {
                    // The totalizer index is sent to the printer as decimal text. For example,
                    // index 3 is sent as "3".
                    totalizadoresImposto.Add(Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaValorAliquota, indiceTotalizador.ToString())) / 100);
                }
                catch (Exception)
                {
                    // A missing totalizer counts as zero, so a single bad slot does not abort the
                    // whole load.
                    totalizadoresImposto.Add(0); //quando envia uma aliquota que não existe na ecf da erro, com isso ele substitui pelo resultado zero
                }
            }

            // Zeros pad the list up to 16 entries, so the six fixed totals below always start at
            // index 16 when fewer than 16 were queried.
            for (var indiceTotalizador = quantidadeTotalizadores; indiceTotalizador < 16; indiceTotalizador++)
            {
                totalizadoresImposto.Add(0);
            }

            // The order of these six reads is part of the positional contract with
            // _registradoresImpostos. Reordering them shifts totals onto the wrong rates.
            totalizadoresImposto.Add(Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaSubstituicaoTributariaIcms)) / 100);
            totalizadoresImposto.Add(Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaIsencaoIcms)) / 100);
            totalizadoresImposto.Add(Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaNaoTributadoIcms)) / 100);
            totalizadoresImposto.Add(Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaSubstituicaoTributariaIssqn)) / 100);
            totalizadoresImposto.Add(Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaIsencaoIssqn)) / 100);
            totalizadoresImposto.Add(Convert.ToDecimal(ObterRegistradorDoEcf(Registradores.TotalDiaNaoTributadoIssqn)) / 100);

            return totalizadoresImposto.ToArray();
        }

        /// <summary>
        ///     Preenche o imposto
        /// </summary>
        /// <param name="indice">Indice do imposto nas aliquotas</param>
        /// <param name="registrador">Registrador do imposto</param>
        /// <param name="valorTotal">Valor acumulado no dia atual</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IEcfAliquota PreencherImposto(int indice, object registrador, decimal valorTotal)
        {
            var linhaAliquota = new EcfAliquota();

            linhaAliquota.Id = indice;
            // For programmable slots this becomes the slot index written in base 2. For example,
            // index 5 gives "101".
            linhaAliquota.Indice = GetErroImpressoraAtualFiscal(registrador, indice);

            linhaAliquota.Tipo = GetDescricaoTipoTributacao(registrador);
            linhaAliquota.Percentual = RetornarOMetodoCorretoParaOTipoQueEstaSendoPassado(registrador);

            linhaAliquota.Valor = valorTotal;
            return linhaAliquota;
        }

        /// <summary>
        ///     Obtém o código da alíquota conforme o registrador
        /// </summary>
        /// <param name="registrador">Registrador do imposto</param>
        /// <param name="codigo">Indice do imposto nas aliquotas</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetErroImpressoraAtualFiscal(object registrador, int codigo)
        {
            switch (registrador)
            {
                case "SNS1": return "-13";
                case "SIS1": return "-12";
                case "TF1": return "-2";
                case "TI1": return "-3";
                case "TN1": return "-4";
                case "SFS1": return "-11";
                // Convert.ToString(int, 2) produces binary text with no leading zeros, so index 0
                // gives "0".
                default: return Convert.ToString(codigo, 2);
            }
        }

        /// <summary>
        ///     Obtem o tipo de tributação
        /// </summary>
        /// <param name="registrador">Registrador do imposto</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Tributacao GetDescricaoTipoTributacao(object registrador)
        {
            Tributacao retorno;
            var descricao = Convert.ToString(registrador);

            // Order matters because every check uses Contains. "FS1", "IS1" and "NS1" include the
            // shorter "F1", "I1" and "N1" patterns, so the longer ones must win where they are
            // tested first.
            if (descricao.Contains("FS1"))
            {
                retorno = Tributacao.Substituicao;
            }
            else if (descricao.Contains("IS1"))
            {
                retorno = Tributacao.Isencao;
            }
            else if (descricao.Contains("I1"))
            {
                retorno = Tributacao.ProdutoIsento;
            }
            else if (descricao.Contains("F1"))
            {
                retorno = Tributacao.ProdutoSubstituido;
            }
            else if (descricao.Contains("NS1"))
            {
                retorno = Tributacao.CancelamentoIcmsSt;
            }
            else if (descricao.Contains("N1"))
            {
                retorno = Tributacao.ProdutosNaoTributados;
            }
            else if (descricao.Contains("S"))
            {
                retorno = Tributacao.Tributado;
            }
            else retorno = Tributacao.Desconto;
            return retorno;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static decimal RetornarOMetodoCorretoParaOTipoQueEstaSendoPassado(object registrador)
        {
            var aliquota = Convert.ToString(registrador);
            string aliquotaString;
            // Only the five-character form of type letter plus four digits carries a rate. For
            // example, "T0700" becomes "07,00". Every other length yields zero.
            if (aliquota.Length == 5)
            {
                aliquotaString = aliquota.Substring(1, 2) + "," + aliquota.Substring(3, 2);
            }
            else
            {
                aliquotaString = "0,00";
            }
            // Parsing uses the current culture, so the comma is read as a decimal separator only
            // where that culture uses one. If parsing fails, the result is left at 0.
            decimal.TryParse(aliquotaString, out decimal aliquotaDecimal);

            return aliquotaDecimal;
        }
        #endregion

        #region Totalizadores nao fiscais

        /// <summary>
        ///     Carrega os totalizadores não fiscais
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CarregarTotalizadoresNaoFiscais()
        {
            // The names are read first and their totals second, because the totals are looked up
            // from the name list.
            string[] tiposTotalizadoresNaoFiscais = ObterNomesNaoFiscais();
            decimal[] totalizadoresParciaisNaoFiscais = ObterTotaisNaoFiscais(tiposTotalizadoresNaoFiscais);

            #region  Preenche Totalizadores

            var quantidadeTotalizadoresNaoFiscais = tiposTotalizadoresNaoFiscais.Count();
            // Clearing after both reads keeps the previous totalizers if either read throws.
            TotalizadoresNaoFiscais.Clear();
            for (var indice = 0; indice < quantidadeTotalizadoresNaoFiscais; indice++)
            {
                // Names and totals are paired by index, so both arrays must come back in the same
                // order and with at least as many totals as names.
                TotalizadoresNaoFiscais.Add(CriarComprovanteNaoFiscal(indice, tiposTotalizadoresNaoFiscais[indice],
                    totalizadoresParciaisNaoFiscais[indice]));
            }

            #endregion
        }
        #endregion
    }
}
