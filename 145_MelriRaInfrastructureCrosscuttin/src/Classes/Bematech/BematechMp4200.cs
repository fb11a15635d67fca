/*
 * Drives one fiscal device model through the calls in BematechDeclaracoes, overriding
 * BematechDefault for serial and profile-letter reading, item sales, tax-rate and non-fiscal
 * totalizer loading, report printing, open-document checks and memory downloads. Most calls return
 * an int that goes straight to TratarRetornoDoComando before any returned text is used. Loader
 * methods clear and rebuild the shared Aliquotas and TotalizadoresNaoFiscais lists, and the
 * register methods reload those lists before checking for duplicates. NumeroFabricacao, set by
 * CarregarNumeroFabricacao, is later used to build the downloaded memory file name, so it must be
 * loaded first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    using File = System.IO.File;
    #region Mp4200
    public class BematechMp4200 : BematechDefault
    {
        /// <summary>
        /// Reads the serial into a 20-character buffer and checks the return code. It then trims
        /// spaces from the text into NumeroFabricacao and finally tries to read the profile letter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void CarregarNumeroFabricacao()
        {
            StringBuilder numeroSerie;
            int retorno;

            numeroSerie = new StringBuilder(20);

            retorno = BematechDeclaracoes.Bematech_FI_NumeroSerieMFD(numeroSerie);

            TratarRetornoDoComando(retorno);

            NumeroFabricacao = numeroSerie.ToString().LimparEspacos();

            TentarLerLetraDePerfil();
        }
        
        /// <summary>
        /// Asks the base GerarArquivoMemoriaFitaDetalheData for a file covering a fixed start date
        /// through today. If a binary file exists in CaminhoArquivos, named with
        /// CaractereSubstituir replaced by NumeroFabricacao, that path is returned instead of the
        /// base result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFitaDetalhe()
        {
            EcfArquivoMemoriaFitaDetalheData arquivoRetorno;
            string caminhoArquivoRetorno;

            arquivoRetorno = new EcfArquivoMemoriaFitaDetalheData()
            {
                DataInicial = DateTime.ParseExact("2010-01-01", "yyyy-MM-dd", CultureInfo.InvariantCulture),
                DataFinal = DateTime.Now.Date
            };

            caminhoArquivoRetorno = GerarArquivoMemoriaFitaDetalheData(arquivoRetorno);
            // The name depends on NumeroFabricacao having been loaded by CarregarNumeroFabricacao
            // beforehand.
            var caminhoArquivoMf = Path.Combine(CaminhoArquivos, arquivoRetorno.NomeArquivoBinario
                                                .Replace(arquivoRetorno.CaractereSubstituir, NumeroFabricacao));
            if (File.Exists(caminhoArquivoMf))
            {
                caminhoArquivoRetorno = caminhoArquivoMf;
            }

            return caminhoArquivoRetorno;
        }
        
        /// <summary>
        /// The return code here never goes to TratarRetornoDoComando. Anything other than 1 just
        /// leaves LetraMf empty, and the date and time buffers are filled but not used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TentarLerLetraDePerfil()
        {
            StringBuilder dataSwBasico;
            StringBuilder horaSwBasico;
            StringBuilder letraPerfil;
            int retorno;

            dataSwBasico = new StringBuilder(20);
            horaSwBasico = new StringBuilder(20);
            letraPerfil = new StringBuilder(2);

            retorno = BematechDeclaracoes.Bematech_FI_DataHoraGravacaoUsuarioSWBasicoMFAdicional(dataSwBasico, horaSwBasico, letraPerfil);

            // Only the first character of the letter buffer is kept.
            LetraMf = retorno == 1 ? letraPerfil.ToString().CopiarTexto(0, 1, true) : string.Empty;
        }
        
        /// <summary>
        /// Pads every line to NumeroColunas and joins the lines with newlines. The text is then
        /// sent in blocks of 576 characters, with one Bematech_FI_RelatorioGerencial call per block
        /// and each return checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            List<string> listaLinhasTexto;
            int retorno;

            string textoImprimir = linhas.Aggregate(string.Empty, AdicionarLinhaRelatorioGerencial);
            listaLinhasTexto = new List<string>();
            // The step adds 575 and then 1, so each pass advances 576 characters (0, 576, 1152, …)
            // to match the block length taken below. For example, 1000 characters give two blocks,
            // 576 and 424 long.
            for (int posicao = 0
                ; posicao < textoImprimir.Length
                ; posicao += 575, posicao++)
            {
                listaLinhasTexto.Add(textoImprimir.CopiarTexto(posicao, 576, true));
            }

            // Empty blocks are skipped. A block of seven characters or fewer is padded with spaces
            // to NumeroColunas before it is sent, so a 5-character remainder goes out
            // NumeroColunas wide.
            foreach (var textoLinha in listaLinhasTexto.Where(s => s.Length > 0))
            {
                string texto = textoLinha;
                if (textoLinha.Length <= 7)
                {
                    texto = textoLinha.PreencherComCaractere(Direcao.Direita, NumeroColunas, ' ');
                }

                retorno = BematechDeclaracoes.Bematech_FI_RelatorioGerencial(texto);
                TratarRetornoDoComando(retorno);
            }
        }

        /// <summary>
        /// Uses the same joining and 576-character chunking as ImprimirRelatorioGerencial, but each
        /// block goes to Bematech_FI_UsaComprovanteNaoFiscalVinculado.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            List<string> listaLinhasTexto;
            int retorno;

            string textoImprimir = linhas.Aggregate(string.Empty, AdicionarLinhaComprovanteCreditoDebito);
            listaLinhasTexto = new List<string>();
            for (int posicao = 0
                ; posicao < textoImprimir.Length
                ; posicao += 575, posicao++)
            {
                listaLinhasTexto.Add(textoImprimir.CopiarTexto(posicao, 576, true));
            }

            foreach (var textoLinha in listaLinhasTexto.Where(s => s.Length > 0))
            {
                string texto = textoLinha;
                if (textoLinha.Length <= 7)
                {
                    texto = textoLinha.PreencherComCaractere(Direcao.Direita, NumeroColunas, ' ');
                }

                retorno = BematechDeclaracoes.Bematech_FI_UsaComprovanteNaoFiscalVinculado(texto);
                TratarRetornoDoComando(retorno);
            }
        }

        /// <summary>
        /// Builds fixed-width fields for the sale command. The code is trimmed, left-padded with
        /// zeros to 14 and cut to 14, so "123" becomes "00000000000123". The description is cut to
        /// 233 and the unit to 3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void VenderItem(IEcfProdutoServico produtoServico)
        {
            var codigo = produtoServico.Codigo
                .LimparEspacos()
                .PreencherComCaractere(Direcao.Esquerda, 14, '0')
                .CopiarTexto(14);
            var descricao = produtoServico.Descricao
                .LimparEspacos()
                .CopiarTexto(233);
            var aliquota = EncontrarAliquota(produtoServico.TipoTributacao, produtoServico.PercentualAliquota);
            // The unit price takes CasasDecimaisPrecoUnitario decimals in 9 digits and the
            // quantity takes CasasDecimaisQuantidade decimals in 7 digits. The two calls differ in
            // their last flag.
            var valorUnitario = produtoServico.PrecoUnitario.FormatarCampoValor(CasasDecimaisPrecoUnitario, 9, false);
            var quantidade = produtoServico.Quantidade.FormatarCampoValor(CasasDecimaisQuantidade, 7, true);
            var unidadeMedida = produtoServico.UnidadeMedida
                .LimparEspacos()
                .CopiarTexto(3);

            // The decimal counts are passed again beside the formatted values, and the last
            // argument is a fixed "T".
            var retorno = BematechDeclaracoes.Bematech_FI_VendeItemCV0909(codigo, descricao, aliquota, quantidade, CasasDecimaisQuantidade, valorUnitario, unidadeMedida, CasasDecimaisPrecoUnitario.ToString(), "T");

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Rebuilds Aliquotas from the rate letters and the first totalizer string. ISS rates are
        /// added first with an S prefix, then ICMS rates with a T prefix, each group numbered from
        /// 0. Six special totalizers follow, taken from totalizadoresParciais entries 1 to 6, so at
        /// least seven strings of two or more characters are required.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void CarregarAliquotas()
        {
            string[] letrasAliquotas;
            string[] letrasIcms;
            string[] letrasIss;
            string[] totalizadoresParciais;
            decimal[] valoresAliquotas;
            decimal[] aliquotasCupomIcms;
            decimal[] aliquotasCupomIss;
            int indiceTotalizador;
            int isaqId;
            decimal valor;

            letrasAliquotas = RetornarLetrasAliquotas();

            // Integer division sends an odd extra letter to the ISS half: 5 letters give 2 ICMS
            // and 3 ISS. The value array below is split the same way.
            letrasIcms = letrasAliquotas.Take(letrasAliquotas.Length / 2).ToArray();

            letrasIss = letrasAliquotas.Skip(letrasAliquotas.Length / 2).ToArray();

            //Verifica retorno dos totalizadores parciais tributados (aliquotas)
            totalizadoresParciais = RetornarTotalizadoresParciais();

            valoresAliquotas = RetornarValorDasAliquotas(totalizadoresParciais[0]);

            aliquotasCupomIcms = valoresAliquotas.Take(valoresAliquotas.Length / 2).ToArray();

            aliquotasCupomIss = valoresAliquotas.Skip(valoresAliquotas.Length / 2).ToArray();

            Aliquotas.Clear();

            // A letter whose index is past the end of its value half is dropped.
            for (int j = 0; j < letrasIss.Length; j++)
            {
                if (j < aliquotasCupomIss.Length)
                {
                    Aliquotas.Add(TratarAliquota(j, "S" + letrasIss[j], aliquotasCupomIss[j]));
                }
            }

            for (int j = 0; j < letrasIcms.Length; j++)
            {
                if (j < aliquotasCupomIcms.Length)
                {
                    Aliquotas.Add(TratarAliquota(j, "T" + letrasIcms[j], aliquotasCupomIcms[j]));
                }
            }

            // isaqId starts at the count of rates added so far and is incremented before each use.
            // With 10 rates, TII through SFSS get Ids 11 to 16.
            indiceTotalizador = 0;

            isaqId = Aliquotas.Count;

            indiceTotalizador++;
            isaqId++;

            // Inserts a comma before the last two digits so the raw string is read with two
            // decimals: "00000000001250" becomes "000000000012,50" before ToDecimal.
            valor = totalizadoresParciais[indiceTotalizador].Insert(totalizadoresParciais[indiceTotalizador].Length - 2, ",").ToDecimal(2, 0);

            Aliquotas.Add(TratarAliquota(isaqId, "TII", valor));

            indiceTotalizador++;
            isaqId++;

            valor = totalizadoresParciais[indiceTotalizador].Insert(totalizadoresParciais[indiceTotalizador].Length - 2, ",").ToDecimal(2, 0);

            Aliquotas.Add(TratarAliquota(isaqId, "TNN", valor));

            indiceTotalizador++;
            isaqId++;

            valor = totalizadoresParciais[indiceTotalizador].Insert(totalizadoresParciais[indiceTotalizador].Length - 2, ",").ToDecimal(2, 0);

            Aliquotas.Add(TratarAliquota(isaqId, "TFF", valor));

            indiceTotalizador++;
            isaqId++;

            valor = totalizadoresParciais[indiceTotalizador].Insert(totalizadoresParciais[indiceTotalizador].Length - 2, ",").ToDecimal(2, 0);

            Aliquotas.Add(TratarAliquota(isaqId, "SISS", valor));

            indiceTotalizador++;
            isaqId++;

            valor = totalizadoresParciais[indiceTotalizador].Insert(totalizadoresParciais[indiceTotalizador].Length - 2, ",").ToDecimal(2, 0);

            Aliquotas.Add(TratarAliquota(isaqId, "SNSS", valor));

            indiceTotalizador++;
            isaqId++;

            valor = totalizadoresParciais[indiceTotalizador].Insert(totalizadoresParciais[indiceTotalizador].Length - 2, ",").ToDecimal(2, 0);

            Aliquotas.Add(TratarAliquota(isaqId, "SFSS", valor));
        }

        /// <summary>
        /// Cuts the first 224 characters into sixteen 14-digit fields and puts a comma before the
        /// last two digits of each. A line shorter than 224 leaves the remaining slots at 0, and a
        /// trailing partial field under 14 digits is dropped. For example, characters 0–13
        /// "00000000012345" become slot 0 as "000000000123,45".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public decimal[] RetornarValorDasAliquotas(string linha)
        {
            decimal[] valoresRetorno = new decimal[16];
            int contadorTributacao = 0;
            int posicaoValoresRetorno = 0;
            string valor = string.Empty;

            for (int posicaoAliquotaAtual = 0;
                posicaoAliquotaAtual < 224
                ; posicaoAliquotaAtual++)
            {
                if (posicaoAliquotaAtual < linha.Length)
                {
                    valor += linha[posicaoAliquotaAtual].ToString();
                    contadorTributacao++;

                    if (contadorTributacao == 14)
                    {
                        valoresRetorno[posicaoValoresRetorno] = valor.Insert(valor.Length - 2, ",").ToDecimal(2, 0);
                        posicaoValoresRetorno++;
                        valor = string.Empty;
                        contadorTributacao = 0;
                    }
                }
            }

            return valoresRetorno;
        }

        /// <summary>
        /// Setting Length to 299 pads the builder with '\0' characters, so the buffer starts at
        /// that size. The filled text is then split on RetornarCaractereSeparador.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string[] RetornarLetrasAliquotas()
        {
            StringBuilder indiceAliquotasString = new StringBuilder();
            indiceAliquotasString.Length = 299;

            var retorno = BematechDeclaracoes.Bematech_FI_RetornoAliquotasCV0909(indiceAliquotasString);
            TratarRetornoDoComando(retorno);
            return indiceAliquotasString.ToString().Split(RetornarCaractereSeparador());
        }

        /// <summary>
        /// Type and percentage always come from TratarTipoAliquota and TratarPercentualAliquota;
        /// only Indice differs by case. TII, TFF and TNN drop their first two characters and append
        /// 1, giving I1, F1 and N1. SISS, SNSS and SFSS append 1 to the text CopiarTexto returns
        /// from position 1 with length 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override EcfAliquota TratarAliquota(int sequencia, string aliquota, decimal valor)
        {
            EcfAliquota retorno = null;

            if (aliquota == "TII")
            {
                retorno = new EcfAliquota
                {
                    Id = sequencia,
                    Tipo = TratarTipoAliquota(aliquota),
                    Percentual = TratarPercentualAliquota(aliquota),
                    Valor = valor,
                    Indice = aliquota.Remove(0, 2) + "1",
                };
            }
            else if (aliquota == "TFF")
            {
                retorno = new EcfAliquota
                {
                    Id = sequencia,
                    Tipo = TratarTipoAliquota(aliquota),
                    Percentual = TratarPercentualAliquota(aliquota),
                    Valor = valor,
                    Indice = aliquota.Remove(0, 2) + "1",
                };
            }
            else if (aliquota == "TNN")
            {
                retorno = new EcfAliquota
                {
                    Id = sequencia,
                    Tipo = TratarTipoAliquota(aliquota),
                    Percentual = TratarPercentualAliquota(aliquota),
                    Valor = valor,
                    Indice = aliquota.Remove(0, 2) + "1",
                };
            }
            else if (aliquota == "SNSS")
            {
                retorno = new EcfAliquota
                {
                    Id = sequencia,
                    Tipo = TratarTipoAliquota(aliquota),
                    Percentual = TratarPercentualAliquota(aliquota),
                    Valor = valor,
                    Indice = aliquota.CopiarTexto(1, 2, true) + "1",
                };
            }
            else if (aliquota == "SISS")
            {
                retorno = new EcfAliquota
                {
                    Id = sequencia,
                    Tipo = TratarTipoAliquota(aliquota),
                    Percentual = TratarPercentualAliquota(aliquota),
                    Valor = valor,
                    Indice = aliquota.CopiarTexto(1, 2, true) + "1",
                };
            }
            else if (aliquota == "SFSS")
            {
                retorno = new EcfAliquota
                {
                    Id = sequencia,
                    Tipo = TratarTipoAliquota(aliquota),
                    Percentual = TratarPercentualAliquota(aliquota),
                    Valor = valor,
                    Indice = aliquota.CopiarTexto(1, 2, true) + "1",
                };
            }
            else
            {
                retorno = new EcfAliquota
                {
                    Id = sequencia,
                    Tipo = TratarTipoAliquota(aliquota),
                    Percentual = TratarPercentualAliquota(aliquota),
                    Valor = valor,
                };
                // Any other rate gets S or T according to its resolved Tipo, followed by sequencia
                // + 1 zero-padded to two digits. For example, sequencia 0 for an ICMS rate yields
                // T01, whatever prefix the aliquota text carried.
                retorno.Indice = (retorno.Tipo == Tributacao.ISSQN ? "S" : "T") + (sequencia + 1).ToStringLeftZero(2);
            }

            return retorno;
        }
        
        /// <summary>
        /// Clears TotalizadoresNaoFiscais and pairs names with counters by position. It stops at
        /// the shorter of the two arrays, so extra names or counters are dropped.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void CarregarTotalizadoresNaoFiscais()
        {
            String[] nomeRetorno, contadorRetorno;
            int contador, retornoSize;

            TotalizadoresNaoFiscais.Clear();
            nomeRetorno = RetornarNomeTotalizadoresNaoFiscais();
            contadorRetorno = RetornarContadoresTotalizadoresNaoFiscais();

            retornoSize = nomeRetorno.Count() < contadorRetorno.Count() ? nomeRetorno.Count() : contadorRetorno.Count();

            for (contador = 0; contador < retornoSize; contador++)
            {
                TotalizadoresNaoFiscais.Add(CriarTotalizadorNaoFiscal(contador, nomeRetorno[contador],
                    contadorRetorno[contador]));
            }
        }
        
        /// <summary>
        /// Gives the call a 599-character buffer padded with '\0', then splits the result on
        /// RetornarCaractereSeparador.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private String[] RetornarNomeTotalizadoresNaoFiscais()
        {
            StringBuilder descricaoTotalizadoresNaoFiscais;
            int retorno;

            descricaoTotalizadoresNaoFiscais = new StringBuilder
            {
                Length = 599
            };
            retorno = BematechDeclaracoes.Bematech_FI_VerificaTotalizadoresNaoFiscaisCV0909(descricaoTotalizadoresNaoFiscais);
            TratarRetornoDoComando(retorno);

            return descricaoTotalizadoresNaoFiscais.ToString().Split(RetornarCaractereSeparador());
        }
        
        /// <summary>
        /// Indice is the one-based position zero-padded to two digits, so contador 0 gives "01".
        /// Counter text that fails TryParse leaves Contador at 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private EcfComprovanteNaoFiscal CriarTotalizadorNaoFiscal(int contador, String descricao, String contadorTexto)
        {
            int valor;

            int.TryParse(contadorTexto, out valor);
            return new EcfComprovanteNaoFiscal
            {
                Id = contador,
                Indice = (contador + 1).ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 2, '0'),
                Descricao = descricao == null ? string.Empty : descricao.LimparEspacos(),
                Contador = valor,
                Valor = RetornarValorDoTotalizadorNaoFiscal(descricao.LimparEspacos())
            };
        }
        
        /// <summary>
        /// The order is a blank check, then a reload from the device, then a case-insensitive
        /// duplicate check, then the 15-character limit. The new slot is one past the count of
        /// totalizers with non-empty descriptions, so three named ones give index 4. entrada
        /// selects "E", otherwise "S".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            if(string.IsNullOrWhiteSpace(descricao)) 
            {
                throw new EcfInformacaoInvalidaException("Descrição");
            }

            CarregarTotalizadoresNaoFiscais();
                        
            if(TotalizadoresNaoFiscais.Any(t => (string.IsNullOrWhiteSpace(t.Descricao) ? string.Empty : t.Descricao.ToLower()) == descricao.ToLower()))
            {
                throw new EcfInformacaoInvalidaException("Totalizador não fiscal já cadastrado");
            }

            if(descricao.Length > 15) 
            {
                throw new EcfInformacaoInvalidaException("Máx. 15 caracteres");
            }

            var indice = TotalizadoresNaoFiscais.Where(t => t.Descricao.Length > 0).ToList().Count + 1;
            
            string tipoRecebimento = entrada ? "E" : "S";

            var retorno = BematechDeclaracoes.Bematech_FI_NomeiaTotalizadorNaoSujeitoIcmsCV0909(indice, descricao, tipoRecebimento);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// The description is cut to 15 characters before the comparison, so names sharing their
        /// first 15 characters count as the same report. Unlike CadastrarTotalizadorNaoFiscal, a
        /// duplicate returns quietly without sending anything.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void CadastrarRelatorioGerencial(string descricao)
        {
            if (string.IsNullOrWhiteSpace(descricao))
            {
                throw new EcfInformacaoInvalidaException("Descrição");
            }

            descricao = (descricao.CopiarTexto(0, 15, true));

            CarregarRelatoriosGerenciais();

            if (RelatoriosGerenciais.Any(s => (string.IsNullOrWhiteSpace(s.Descricao) ? string.Empty : s.Descricao.ToLower()) == descricao.ToLower()))
            {
                return;
            }

            var retorno = BematechDeclaracoes.Bematech_FI_NomeiaRelatorioGerencialCV0909(RetornarPosicaoLivreRelatorioGerencial(), descricao);

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Resolves the open document in priority order. Bit 1 of Bematech_FI_FlagsFiscais means a
        /// fiscal coupon. Otherwise the extended status is tested for bit 4 (management report),
        /// then bit 2 (credit/debit receipt), then bit 1 (non-fiscal receipt), and anything else
        /// gives Nenhum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void VerificarDocumentoAberto()
        {
            int retorno;
            int flagFiscal;

            var flag = 0;

            retorno = BematechDeclaracoes.Bematech_FI_FlagsFiscais(ref flag);
            TratarRetornoDoComando(retorno);

            DocumentoAberto = Types.EcfTipo.Documento.Nenhum;

            if ((flag & 1) >= 1)
            {
                DocumentoAberto = Types.EcfTipo.Documento.CupomFiscal;
                return;
            }

            flagFiscal = 0;

            // The return code of this call is not checked. If flagFiscal stays 0, every test below
            // fails and the result is Nenhum.
            BematechDeclaracoes.Bematech_FI_StatusEstendidoMFD(ref flagFiscal);

            // A status of exactly 70 (64 + 4 + 2) has 4 subtracted, leaving 66 (64 + 2). That
            // value skips the management-report test and matches bit 2, giving
            // ComprovanteCreditoDebito.
            var retornoComando = flagFiscal == 70;

            if(retornoComando) 
            {
                flagFiscal -= 4;
            }

            if ((flagFiscal & 4) >= 4)
            {
                DocumentoAberto = Types.EcfTipo.Documento.RelatorioGerencial;
                return;
            }

            if ((flagFiscal & 2) >= 2)
            {
                DocumentoAberto = Types.EcfTipo.Documento.ComprovanteCreditoDebito;
                return;
            }
            if ((flagFiscal & 1) >= 1)
            {
                DocumentoAberto = Types.EcfTipo.Documento.ComprovanteNaoFiscal;
                return;
            }

            DocumentoAberto = Types.EcfTipo.Documento.Nenhum;
        }

        /// <summary>
        /// Sends one all-space line of NumeroColunas width per requested line and checks each
        /// return. A count of zero or less sends nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void AvancarLinhasRelatorioGerencial(int numeroLinhas)
        {
            int contador;
            int retorno;
            
            for (contador = 0; contador < numeroLinhas; contador++)
            {
                retorno = BematechDeclaracoes.Bematech_FI_RelatorioGerencial(string.Empty.PreencherComCaractere(Direcao.Direita, NumeroColunas, ' '));
                TratarRetornoDoComando(retorno);
            }
        }

        /// <summary>
        /// Same as AvancarLinhasRelatorioGerencial, but through the linked non-fiscal receipt call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            int contador;
            int retorno;

            for (contador = 0; contador < numeroLinhas; contador++)
            {
                retorno = BematechDeclaracoes.Bematech_FI_UsaComprovanteNaoFiscalVinculado(string.Empty.PreencherComCaractere(Direcao.Direita, NumeroColunas, ' '));
                TratarRetornoDoComando(retorno);
            }
        }

        /// <summary>
        /// Validates before anything is sent. The description must be present, and the value
        /// non-zero and at most 99999.999. Percentage adjustments may be at most 99.99, and value
        /// adjustments must be strictly below the item value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            int retorno;
            string valor, tipoDescontoAcrescimo, valorDescontoAcrescimo;

            if (string.IsNullOrWhiteSpace(registrarItemComprovanteNaoFiscal.Descricao))
            {
                throw new EcfInformacaoInvalidaException("Descrição");
            }

            if (registrarItemComprovanteNaoFiscal.Valor == 0)
            {
                throw new EcfInformacaoInvalidaException("Valor");
            }

            if (registrarItemComprovanteNaoFiscal.Valor > new decimal(99999999, 0, 0, false, 3))
            {
                throw new EcfInformacaoInvalidaException("Valor máx. " + System.Convert.ToString(new decimal(99999999, 0, 0, false, 3)));
            }

            if (registrarItemComprovanteNaoFiscal.DescontoAcrescimo == EcfTipo.DescontoAcrescimo.AcrescimoPercentual && registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo > new decimal(9999, 0, 0, false, 2))
            {
                throw new EcfInformacaoInvalidaException("Percentual máx. " + System.Convert.ToString(new decimal(9999, 0, 0, false, 2)));
            }

            if (registrarItemComprovanteNaoFiscal.DescontoAcrescimo == EcfTipo.DescontoAcrescimo.DescontoPercentual && registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo > new decimal(9999, 0, 0, false, 2))
            {
                throw new EcfInformacaoInvalidaException("Percentual máx. " + System.Convert.ToString(new decimal(9999, 0, 0, false, 2)));
            }

            if (registrarItemComprovanteNaoFiscal.DescontoAcrescimo == EcfTipo.DescontoAcrescimo.AcrescimoValor && registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo >= registrarItemComprovanteNaoFiscal.Valor)
            {
                throw new EcfInformacaoInvalidaException("Valor desconto/acréscimo");
            }

            if (registrarItemComprovanteNaoFiscal.DescontoAcrescimo == EcfTipo.DescontoAcrescimo.DescontoValor && registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo >= registrarItemComprovanteNaoFiscal.Valor)
            {
                throw new EcfInformacaoInvalidaException("Valor desconto/acréscimo");
            }

            // The value is formatted as 12 digits with 2 decimals. The receipt index comes from
            // EncontrarIndiceComprovanteNaoFiscal, matching on the description.
            valor = registrarItemComprovanteNaoFiscal.Valor.FormatarCampoValor(2, 12, false);
            retorno = BematechDeclaracoes.Bematech_FI_EfetuaRecebimentoNaoFiscalCV0909(EncontrarIndiceComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal.Descricao), valor);
            TratarRetornoDoComando(retorno);

            // A zero or negative adjustment ends after the receipt is registered. Otherwise
            // TratarTipoEValorDescontoAcrescimo supplies the type and value fields and overwrites
            // valor before the adjustment call.
            if (registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo <= 0)
            {
                return;
            }

            TratarTipoEValorDescontoAcrescimo(registrarItemComprovanteNaoFiscal.DescontoAcrescimo, registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo, out tipoDescontoAcrescimo, out valorDescontoAcrescimo, out valor);
            retorno = BematechDeclaracoes.Bematech_FI_AcrescimoItemNaoFiscalMFD(String.Empty, tipoDescontoAcrescimo, valorDescontoAcrescimo, valor);
            
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Used as the Aggregate step: appends the item, right-padded to NumeroColunas, plus a
        /// newline to the running text. The newline characters count toward the 576-character
        /// blocks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string AdicionarLinhaRelatorioGerencial(string retorno, string item)
        {
            return retorno + item.PreencherComCaractere(Direcao.Direita, NumeroColunas, ' ') + Environment.NewLine;
        }
        /// <summary>
        /// Identical to AdicionarLinhaRelatorioGerencial, feeding ImprimirComprovanteCreditoDebito.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string AdicionarLinhaComprovanteCreditoDebito(string retorno, string item)
        {
            return retorno + item.PreencherComCaractere(Direcao.Direita, NumeroColunas, ' ') + Environment.NewLine;
        }

        /// <summary>
        /// Only nomeArquivoBinario is passed on. dadoInicial, dadoFinal and tipoDownload are not
        /// used, and the call always sends the fixed "4" with empty range arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ExecutarDownloadMemoriaFitaDetalhe(string nomeArquivoBinario, string dadoInicial = "", string dadoFinal = "", BematechDefault.TipoDownloadMfd tipoDownload = BematechDefault.TipoDownloadMfd.Total)
        {
            var retorno = BematechDeclaracoes.Bematech_FI_DownloadMFDCV0909(nomeArquivoBinario, "4", "", "");
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Writes the fiscal memory to nomeArquivoBinario with the fixed "3" and empty range
        /// arguments, then checks the return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ExecutarDownloadMemoriaFiscal(string nomeArquivoBinario)
        {
            var retorno = BematechDeclaracoes.Bematech_FI_DownloadMFCV0909(nomeArquivoBinario, "3", "", "");
            TratarRetornoDoComando(retorno);
        }
    }
    #endregion
}
