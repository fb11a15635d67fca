/*
 * Reads a ZPM fiscal printer's configuration and status into the inherited EcfDefault properties,
 * either by running named commands with one numeric parameter or by reading registers through
 * ObterRegistradorDoEcf. Table loads (non-fiscal receipts, payment methods, management reports)
 * first collect names by probing codes upward until a command fails, then read per-index totals or
 * counters, then build the entries from both. The parameter list is shared state, so each probe
 * clears it before adding its code. IniciarComunicacao stores the driver channel in _canal and
 * must run before any command or register read.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public partial class ZpmBase : EcfDefault
    {
        #region [ PRIVATE ]

        /// <summary>
        /// Probes codes 0 through 15 and stops at the first one whose LeNaoFiscal command throws,
        /// so the array holds only the codes before the first failure. Every NomeNaoFiscal value
        /// returned is joined into one name, and a reply with none adds an empty string.
        /// </summary>
        private string[] ObterNomesNaoFiscais()
        {
            List<string> nomes = new List<string>();
            for (var codigo = 0; codigo < 16; codigo++)
            {
                // Clears the previous code's parameter so each command carries only the current
                // CodNaoFiscal.
                LimparParametrosDoEcf();
                AdicionarParametro("CodNaoFiscal", codigo);
                try
                {
                    var nome = ExecutarComandoNoEcf("LeNaoFiscal").Where(item => item.Key == "NomeNaoFiscal").Aggregate("", (acumulado, item) => acumulado + item.Value);
                    nomes.Add(nome);
                }
                catch (Exception)
                {
                    break;
                }
            }

            return nomes.ToArray();
        }

        /// <summary>
        /// Reads the TotalDiaNaoFiscal register once per name, using the zero-based position as the
        /// register argument and keeping two decimal places. A read that throws adds nothing for
        /// that position, so the result can be shorter than the names array.
        /// </summary>
        private decimal[] ObterTotaisNaoFiscais(string[] nomes)
        {
            List<decimal> totais = new List<decimal>();
            int indice = 0;
            while (indice < nomes.Length)
            {
                try
                {
                    totais.Add(ObterRegistradorDoEcf(ZpmBase.Registradores.TotalDiaNaoFiscal, indice.ToString()).FormatarParaDecimal(2));
                }
                catch (Exception)
                {
                }
                indice++;
            }

            return totais.ToArray();
        }

        /// <summary>
        /// Id is the zero-based position, while Indice is built from position plus one, so position
        /// 0 gets Indice from 1. The counter comes from RetornarCon with the zero-based position.
        /// </summary>
        private IEcfComprovanteNaoFiscal CriarComprovanteNaoFiscal(int indice, string descricao, decimal total)
        {
            EcfComprovanteNaoFiscal comprovante = new EcfComprovanteNaoFiscal();
            comprovante.Id = indice;
            comprovante.Indice = (indice + 1).ToStringLeftZero(2);
            comprovante.Descricao = descricao.RemoverCaracteresNaoImprimiveis();
            comprovante.Contador = this.RetornarCon(indice);
            comprovante.Valor = total;
            return comprovante;
        }

        #endregion

        /// <summary>
        /// A register value that does not parse as an integer leaves the result at 0.
        /// </summary>
        public override int RetornarCon(int sequencia)
        {
            int valor;
            int.TryParse(ObterRegistradorDoEcf(ZpmBase.Registradores.Con, sequencia.ToString()), out valor);
            return valor;
        }

        /// <summary>
        /// Pairs names and totals by position. Both arrays start with the cash entry, so position 0
        /// is cash in each.
        /// </summary>
        public override void CarregarEspeciesPagamento()
        {
            string[] nomes = ObterNomesMeiosPagamento();
            decimal[] totais = ObterTotaisMeiosPagamento(nomes);
            int quantidade = nomes.Count();
            EspeciesPagamento.Clear();
            int indice;
            for (indice = 0; indice < quantidade; indice++)
            {
                EspeciesPagamento.Add(ZpmBase.CriarEspeciePagamento(indice, nomes[indice], totais[indice]));
            }
        }

        /// <summary>
        /// Position 0 is always "Dinheiro", and programmed methods follow from codes 0 to 14 until
        /// the first LeMeioPagamento failure. A method whose PermiteVinculado is "Y" gets the
        /// marker character appended to its name. CriarEspeciePagamento turns that marker into a
        /// flag and blanks it in the description.
        /// </summary>
        private string[] ObterNomesMeiosPagamento()
        {
            List<string> nomes = new List<string>() { "Dinheiro" };

            for (var codigo = 0; codigo < 15; codigo++)
            {
                string nome = string.Empty;
                LimparParametrosDoEcf();
                AdicionarParametro("CodMeioPagamentoProgram", codigo);
                try
                {
                    foreach (var item in ExecutarComandoNoEcf("LeMeioPagamento"))
                    {
                        if (item.Key == "NomeMeioPagamento")
                            nome += item.Value;
                        if (item.Key == "PermiteVinculado")
                        {
                            if (item.Value == "Y")
                                nome += "ÿ";
                        }
                    }

                    nomes.Add(nome);
                }
                catch (Exception)
                {
                    break;
                }
            }

            return nomes.ToArray();
        }

        /// <summary>
        /// The cash total from TotalDiaDinheiro is read first, then TotalDiaMeioPagamento for
        /// positions 0 to nomes.Length - 1. With names ["Dinheiro", A, B], totals become [cash,
        /// reg0, reg1, reg2], so A is paired with reg0. A throwing read adds no entry and shifts
        /// every later total one position down.
        /// </summary>
        private decimal[] ObterTotaisMeiosPagamento(string[] nomes)
        {
            List<decimal> totais = new List<decimal>() { this.ObterRegistradorDoEcf(ZpmBase.Registradores.TotalDiaDinheiro, "").FormatarParaDecimal(2) };
            int indice = 0;
            while (indice < nomes.Length)
            {
                try
                {
                    totais.Add(ObterRegistradorDoEcf(ZpmBase.Registradores.TotalDiaMeioPagamento, indice.ToString()).FormatarParaDecimal(2));
                }
                catch (Exception)
                {
                }
                indice++;
            }

            return totais.ToArray();
        }

        /// <summary>
        /// PermiteVinculado is true only when the name still contains the marker appended in
        /// ObterNomesMeiosPagamento.
        /// </summary>
        private static IEcfEspeciePagamento CriarEspeciePagamento(int indice, object nome, decimal total)
        {
            EcfEspeciePagamento especie = new EcfEspeciePagamento();
            especie.Id = indice;
            especie.Indice = ZpmBase.ObterCodigoEspecie(indice, nome);
            especie.Descricao = nome.ToString().Replace('ÿ', ' ').RemoverCaracteresNaoImprimiveis();
            especie.PermiteVinculado = nome.ToString().Contains('ÿ');
            especie.Valor = total;
            return especie;
        }

        /// <summary>
        /// A name equal to "dinheiro" in any case gets the code "-2". Every other name gets its
        /// position minus one, through ToStringLeftZero(2), because the cash entry at position 0 is
        /// not a programmed method. Position 1 therefore gets the code built from 0.
        /// </summary>
        private static string ObterCodigoEspecie(int indice, object nome)
        {
            if (nome.ToString().ToLower() != "dinheiro")
                return (indice - 1).ToStringLeftZero(2);
            else return "-2";
        }

        public override void CarregarDadosSoftwareBasico()
        {
            this.VersaoSoftwareBasico = ObterRegistradorDoEcf(ZpmBase.Registradores.VersaoSw, "");
        }

        public override void CarregarMarca()
        {
            this.Marca = MarcaEcf.Zpm;
        }

        public override void CarregarModelo()
        {
            // The register value is passed to PreencherComCaractere with Esquerda, width 20 and
            // '0'.
            this.Modelo = ObterRegistradorDoEcf(ZpmBase.Registradores.Modelo, "").PreencherComCaractere(Direcao.Esquerda, 20, '0');
        }

        public override void CarregarNumeroEcf()
        {
            int numero;
            // A value that does not parse leaves NumeroEcf at 0.
            int.TryParse(ObterRegistradorDoEcf(ZpmBase.Registradores.Ecf, ""), out numero);
            this.NumeroEcf = numero;
        }

        public override void CarregarNumeroFabricacao()
        {
            string numeroSerie = ObterRegistradorDoEcf(ZpmBase.Registradores.NumeroSerieEcf, "");
            // The full register string is kept here, so a 21-character serial is not cut to 20.
            this.NumeroFabricacao = numeroSerie.PreencherComCaractere(Direcao.Esquerda, 20, '0');
            // A 21-character serial carries one extra trailing character, the letter of the
            // additional fiscal memory. Any other length gives an empty LetraMf.
            this.LetraMf = numeroSerie.Count() == 21 ? (numeroSerie.Substring(20, 1)) : string.Empty;
        }

        public override void CarregarNumeroUsuario()
        {
            // Unlike the TryParse reads elsewhere, this goes through the ToInt helper.
            this.NumeroUsuario = ObterRegistradorDoEcf(ZpmBase.Registradores.ContadorProprietarios, "").ToInt();
        }

        public override void CarregarPermissaoDescontoIss()
        {
            this.PermiteDescontoIss = false;
        }

        /// <summary>
        /// Same pattern as the payment load, but without totals or a fixed first entry.
        /// </summary>
        public override void CarregarRelatoriosGerenciais()
        {
            string[] descricoes = ObterDescricoesGerenciais();
            int quantidade = descricoes.Length;
            RelatoriosGerenciais.Clear();
            for (var indice = 0; indice < quantidade; indice++)
                RelatoriosGerenciais.Add(CriarRelatorioGerencial(indice, descricoes[indice]));
        }

        private string[] ObterDescricoesGerenciais()
        {
            List<string> descricoes = new List<string>();
            // Probes codes 0 through 18 and stops at the first LeGerencial failure. All
            // DescGerencial values in one reply are joined.
            for (var codigo = 0; codigo < 19; codigo++)
            {
                LimparParametrosDoEcf();
                AdicionarParametro("CodGerencial", codigo);
                try
                {
                    string descricao = ExecutarComandoNoEcf("LeGerencial").Where(item => item.Key == "DescGerencial").Aggregate("", (acumulado, item) => acumulado + item.Value);
                    descricoes.Add(descricao);
                }
                catch (Exception)
                {
                    break;
                }
            }

            return descricoes.ToArray();
        }

        /// <summary>
        /// Indice is one-based and Id is zero-based, as with non-fiscal receipts. The counter uses
        /// the zero-based position.
        /// </summary>
        private IEcfRelatorioGerencial CriarRelatorioGerencial(int indice, string descricao)
        {
            EcfRelatorioGerencial relatorio = new EcfRelatorioGerencial();
            relatorio.Id = indice;
            relatorio.Indice = (indice + 1).ToStringLeftZero(2);
            relatorio.Descricao = descricao.RemoverCaracteresNaoImprimiveis();
            relatorio.Contador = RetornarCer(indice);
            return relatorio;
        }

        public override int RetornarCer(int sequencia)
        {
            int valor;
            // An unparsable register value gives 0.
            int.TryParse(ObterRegistradorDoEcf(ZpmBase.Registradores.Cer, sequencia.ToString()), out valor);
            return valor;
        }

        public override void CarregarTipo()
        {
            var tipo = this.ObterRegistradorDoEcf(ZpmBase.Registradores.TipoEcf, "");
            // Same PreencherComCaractere call as the model, but with width 7.
            this.Tipo = tipo.PreencherComCaractere(Direcao.Esquerda, 7, '0');
        }

        public override void IniciarComunicacao()
        {
            Trace.TraceInformation("ZpmBase - Iniciando comunicação");
            Trace.TraceInformation($"  -> Porta: {Porta}");
            Trace.TraceInformation("  -> DLLG2_IniciaDriver");
            // The returned channel is kept in _canal for the timeout call and is then passed to
            // TratarRetornoDoComando as the result to check.
            _canal = ZpmDeclaracoes.DLLG2_IniciaDriver(Porta);
            Trace.TraceInformation($"  -> Driver iniciado. Canal:  {_canal}");
            Trace.TraceInformation($"  -> DLLG2_DefineTimeout({_canal}, 240)");
            ZpmDeclaracoes.DLLG2_DefineTimeout(_canal, 240);
            Trace.TraceInformation("  -> Timeout definido: 240");
            Trace.TraceInformation($"  -> Canal: {_canal}");
            TratarRetornoDoComando(_canal);
        }

        public override void TerminarComunicacao()
        {
        }

        /// <summary>
        /// The EstadoFiscal value is ignored. Only whether the read throws decides Ligado.
        /// </summary>
        public override void VerificarEcfLigado()
        {
            try
            {
                ObterRegistradorDoEcf(ZpmBase.Registradores.EstadoFiscal, "");
                this.Ligado = true;
            }
            catch (Exception)
            {
                this.Ligado = false;
            }
        }

        public override void VerificarTampaAberta()
        {
            this.TampaAberta = false;
        }

        public override void VerificarPoucoPapel()
        {
            try
            {
                // Only the exact value "1" sets PoucoPapel. If the read throws, the exception is
                // swallowed and PoucoPapel keeps its previous value.
                this.PoucoPapel = this.ObterRegistradorDoEcf(ZpmBase.Registradores.SensorPoucoPapel, "") == "1";
            }
            catch
            {
            }
        }

        public override void VerificarFimPapel()
        {
            try
            {
                // Same rule as the low-paper check: "1" means out of paper, and a failed read
                // leaves FimPapel unchanged.
                this.FimPapel = ObterRegistradorDoEcf(ZpmBase.Registradores.SemPapel, "") == "1";
            }
            catch
            {
            }
        }

        public override void VerificarReducaoZPendente()
        {
            int indicadores;
            int.TryParse(ObterRegistradorDoEcf(ZpmBase.Registradores.Indicadores, ""), out indicadores);
            // Bit 128 of the indicator word marks a pending Z reduction. For example, 130 & 128 is
            // 128, which gives true, while 127 gives false. An unparsable value becomes 0 and
            // gives false.
            this.ReducaoZPendente = (indicadores & 128) > 0;
        }

        public override void VerificarReducaoZEmitidaHoje()
        {
            // Unlike the paper checks, a throwing read is not caught here and propagates to the
            // caller.
            this.ReducaoZEmitidaHoje = this.ObterRegistradorDoEcf(ZpmBase.Registradores.DiaFechado, "") == "1";
        }

        public override void VerificarJornadaFiscalAberta()
        {
            // Only "1" marks the fiscal day as open. As with the Z-reduction checks, a failing
            // read propagates to the caller.
            this.JornadaFiscalAberta = this.ObterRegistradorDoEcf(ZpmBase.Registradores.DiaAberto, "") == "1";
        }
    }
}
