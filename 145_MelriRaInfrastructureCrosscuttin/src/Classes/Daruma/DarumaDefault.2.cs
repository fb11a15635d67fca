/*
 * Reads configuration and status from a Daruma fiscal printer through the native DarumaDeclaracoes
 * calls and copies the results into the inherited EcfDefault properties and collections. Most
 * readers call RetornarInformacao with a code and a field width, then cut or parse the fixed-width
 * text it returns. List loaders read a separator-delimited name list, rebuild their collection
 * from scratch and build one entry per name. The Configurar methods let the base class set a value
 * first and then write it to the library registry, and each native call's return code goes through
 * TratarRetornoDoComando.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    #region MelriRa.Referencias

    using System;
    using System.Linq;
    using System.Text;

    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    #endregion

    public partial class DarumaDefault : EcfDefault
    {
        /// <summary>
        /// Id keeps the zero-based position while Indice is the one-based number padded to two
        /// digits, so position 0 becomes "01" and 9 becomes "10".
        /// </summary>
        private EcfComprovanteNaoFiscal CriarComprovanteNaoFiscal(int indice, string descricao, decimal valor)
        {
            var comprovanteNaoFiscal = new EcfComprovanteNaoFiscal();

            comprovanteNaoFiscal.Id = indice;
            comprovanteNaoFiscal.Indice = (indice + 1).ToStringLeftZero(2);
            comprovanteNaoFiscal.Descricao = descricao.Trim();
            comprovanteNaoFiscal.Contador = RetornarCon(indice);
            comprovanteNaoFiscal.Valor = valor;

            return comprovanteNaoFiscal;
        }

        #region Configurações

        /// <summary>
        /// Descriptions and accumulated values are paired by position: description i gets element i
        /// of the fixed 20-entry value array.
        /// </summary>
        public override void CarregarEspeciesPagamento()
        {
            var descricoes = LerDescricoesEspeciesPagamento();
            var valores = LerValoresAcumuladosEspeciesPagamento();
            var quantidade = Enumerable.Count<string>(descricoes);

            // Clearing first makes each call replace the list rather than append to it.
            EspeciesPagamento.Clear();

            for (int i = 0; i < quantidade; i++)
            {
                EspeciesPagamento.Add(CriarEspeciePagamento(i, descricoes[i], valores[i]));
            }
        }

        private string[] LerDescricoesEspeciesPagamento()
        {
            // The buffer capacity is set before the call because the native function writes its
            // reply into this StringBuilder.
            var resposta = new StringBuilder();
            resposta.Capacity = 318 + 12;
            int retorno = DarumaDeclaracoes.rLerMeiosPagto_ECF_Daruma(resposta);
            TratarRetornoDoComando(retorno);
            // Each character of the separator string is a split point, and empty pieces are kept,
            // so blank slots still produce entries that are trimmed later.
            return Enumerable.ToArray<string>(resposta.ToString().Split(RetornaSeparadorRegDarumaFrameWork().ToCharArray()));
        }

        private decimal[] LerValoresAcumuladosEspeciesPagamento()
        {
            string resposta = null;
            decimal[] valoresAcumulados = null;
            int indice;
            decimal valor;

            // 260 characters are requested because the loop below takes 20 blocks of 13
            // characters.
            resposta = RetornarInformacao("6", 260);

            valoresAcumulados = new decimal[20];

            for (indice = 0; indice < 20; indice++)
            {
                // Each 13-character block is read as 11 integer digits and 2 decimals joined by a
                // comma, so "0000000012345" becomes "00000000123,45", or 123.45. TryParse uses the
                // current culture, and a block it cannot parse leaves 0.
                decimal.TryParse(string.Concat(resposta.Substring(0, 11), ",", resposta.Substring(11, 2)), out valor);
                valoresAcumulados[indice] = valor;

                // Dropping the consumed 13 characters moves the next block to position 0, so the
                // Substring offsets never change.
                resposta = resposta.Remove(0, 13);
            }

            return valoresAcumulados;
        }

        private EcfEspeciePagamento CriarEspeciePagamento(int indice, String descricao, decimal valorAcumulado)
        {
            int quantidadeImpressaoValor;

            // The limit is read again for every entry. If it does not parse it stays 0, and every
            // species then permits vinculado.
            int.TryParse(RetornarInformacao("133", 2), out quantidadeImpressaoValor);

            var especiePagamento = new EcfEspeciePagamento();

            especiePagamento.Id = indice;
            especiePagamento.Indice = (indice + 1).ToString(System.Globalization.CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 2, '0');
            especiePagamento.Descricao = descricao.Trim();
            // Positions below the limit are not vinculado. With a limit of 3, entries 0 to 2 are
            // false and entry 3 onward is true.
            especiePagamento.PermiteVinculado = indice >= quantidadeImpressaoValor;
            especiePagamento.Valor = valorAcumulado;

            return especiePagamento;
        }

        public override void CarregarDadosSoftwareBasico()
        {
            string resposta;

            // Only the first 7 characters are kept as the version.
            resposta = RetornarInformacao("83", 7);

            VersaoSoftwareBasico = resposta.CopiarTexto(7);

            resposta = RetornarInformacao("85", 14);

            // The 14-character reply is laid out as day (0-1), month (2-3), four-digit year (4-7),
            // hour (8-9), minute (10-11) and second (12-13). ToInt is applied to each slice before
            // the DateTime is built.
            DataHoraSoftwareBasico = new DateTime(resposta.Substring(4, 4).ToInt(), resposta.Substring(2, 2).ToInt(), resposta.Substring(0, 2).ToInt(), resposta.Substring(8, 2).ToInt(), resposta.Substring(10, 2).ToInt(), resposta.Substring(12, 2).ToInt());
        }

        public override void CarregarMarca()
        {
            Marca = MarcaEcf.Daruma;
        }

        public override void CarregarModelo()
        {
            string resposta = RetornarInformacao("81", 20); // MODELO TEM 20 POSIÇÕES

            Modelo = resposta.CopiarTexto(20);
        }

        public override void CarregarNumeroEcf()
        {
            int numeroEcf;

            int.TryParse(RetornarInformacao("107", 3), out numeroEcf); // NUMERO DO CAIXA TEM 3 POSIÇÕES

            NumeroEcf = numeroEcf;
        }

        public override void CarregarNumeroFabricacao()
        {
            // The reply's first 20 characters are the fabrication number, and a 21st character,
            // when present, is stored separately as LetraMf.
            string resposta = RetornarInformacao("78", 21); // NUMERO DE FABRICACAO TEM 21 POSIÇÕES

            NumeroFabricacao = resposta.CopiarTexto(20);
            // A shorter reply leaves LetraMf empty rather than failing on Substring.
            LetraMf = resposta.Length == 21 ? resposta.Substring(20, 1) : string.Empty;
        }

        public override void CarregarNumeroUsuario()
        {
            int numeroUsuario;

            // A reply that does not parse leaves NumeroUsuario at 0.
            int.TryParse(RetornarInformacao("94", 2), out numeroUsuario); // NUMERO DE USUARIO TEM 2 POSIÇÕES

            NumeroUsuario = numeroUsuario;
        }

        public override void CarregarPermissaoDescontoIss()
        {
            int resposta;

            // Only the digit 1 enables the ISS discount. Anything else, including text that does
            // not parse, reads as 0 and disables it.
            int.TryParse(RetornarInformacao("104", 1), out resposta);

            PermiteDescontoIss = resposta == 1;
        }

        public override void CarregarRelatoriosGerenciais()
        {
            string[] nomeRelatorios;
            int quantidadeRelatorios;
            int indice;

            nomeRelatorios = LerNomesRelatoriosGerenciais();

            quantidadeRelatorios = Enumerable.Count<string>(nomeRelatorios);

            // The list is rebuilt on each call, with one report per name in the order the printer
            // returned them.
            RelatoriosGerenciais.Clear();

            for (indice = 0; indice < quantidadeRelatorios; indice++)
            {
                RelatoriosGerenciais.Add(CriarRelatorioGerencial(indice, nomeRelatorios[indice]));
            }
        }

        private string[] LerNomesRelatoriosGerenciais()
        {
            var nomeRelatorios = new StringBuilder();
            // The buffer must be sized before the native call fills it.
            nomeRelatorios.Capacity = 360;
            int retorno = DarumaDeclaracoes.rLerRG_ECF_Daruma(nomeRelatorios);
            TratarRetornoDoComando(retorno);
            return Enumerable.ToArray<string>(nomeRelatorios.ToString().Split(RetornaSeparadorRegDarumaFrameWork().ToCharArray()));
        }

        private EcfRelatorioGerencial CriarRelatorioGerencial(int indice, String descricao)
        {
            var relatorio = new EcfRelatorioGerencial();

            relatorio.Id = indice;
            relatorio.Indice = (indice + 1).ToString(System.Globalization.CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 2, '0');
            relatorio.Descricao = descricao.Trim();
            // The counter is fetched from the printer per report, so loading costs one extra query
            // for each name.
            relatorio.Contador = RetornarCer(indice);

            return relatorio;
        }

        public override void CarregarTipo()
        {
            string resposta = RetornarInformacao("79", 7); // TIPO TEM 7 POSIÇÕES

            Tipo = resposta.CopiarTexto(7);
        }

        public override void ConfigurarCaminhoArquivos()
        {
            string caminho;
            int retorno;

            // The base call runs first because it sets CaminhoArquivos, which is then normalised
            // and written.
            base.ConfigurarCaminhoArquivos();

            caminho = CaminhoArquivos;

            // A trailing backslash is added only when missing, so "C:\Ecf" becomes "C:\Ecf\" and
            // "C:\Ecf\" is left unchanged.
            if (!CaminhoArquivos.EndsWith("\\"))
            {
                caminho = string.Concat(caminho, "\\");
            }

            // Registry key names come from the DescricaoAttribute on the ChavesXml values, and the
            // same path is written under both the files key and the reports key.
            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.CaminhoArquivos), caminho);
            TratarRetornoDoComando(retorno);

            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.CaminhoArquivosRelatorios), caminho);
            TratarRetornoDoComando(retorno);
        }

        public override void ConfigurarIdAplicativo()
        {
            int retorno;

            // The base method sets IdAplicativo before it is written to the MensagemAplicacao2
            // registry key.
            base.ConfigurarIdAplicativo();

            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.MensagemAplicacao2), IdAplicativo);
            TratarRetornoDoComando(retorno);
        }

        public override void ConfigurarMd5()
        {
            int retorno;

            // The base method sets Md5 first, and that value is written to the MensagemAplicacao1
            // registry key.
            base.ConfigurarMd5();

            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.MensagemAplicacao1), Md5);
            TratarRetornoDoComando(retorno);
        }

        #endregion

        #region Operações - Comunicação

        public override void IniciarComunicacao()
        {
            // The native call's return code is passed to TratarRetornoDoComando like every other
            // command.
            int retorno = DarumaDeclaracoes.eBuscarPortaVelocidade_ECF_Daruma();
            TratarRetornoDoComando(retorno);
        }

        public override void TerminarComunicacao()
        {

        }

        #endregion

        #region Operações - Informações - Estado

        public override void VerificarEcfLigado()
        {
            int retorno = DarumaDeclaracoes.rVerificarImpressoraLigada_ECF_Daruma();

            // Ligado is set before the return code is handled, so the flag is updated whatever the
            // handler then does.
            Ligado = retorno == 1;

            TratarRetornoDoComando(retorno);
        }

        public override void VerificarTampaAberta()
        {
            // The value starts at 0, so unless the native call writes 1 the flag reads false.
            int consultado = 0;
            int retorno;

            // Status index 17 is the one whose result sets TampaAberta.
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(17, ref consultado);

            TampaAberta = consultado == 1;
            TratarRetornoDoComando(retorno);
        }

        public override void VerificarPoucoPapel()
        {
            int consultado;
            int retorno;

            consultado = 0;
            // Status index 7 is read to set PoucoPapel.
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(7, ref consultado);

            PoucoPapel = consultado == 1;
            TratarRetornoDoComando(retorno);
        }

        public override void VerificarReducaoZPendente()
        {
            int consultado = 0;
            int retorno;

            // Status index 6 is read to set ReducaoZPendente.
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(6, ref consultado);

            ReducaoZPendente = consultado == 1;
            TratarRetornoDoComando(retorno);
        }

        public override void VerificarReducaoZEmitidaHoje()
        {
            int consultado;
            int retorno;

            consultado = 0;
            // Status index 5 is read to set ReducaoZEmitidaHoje.
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(5, ref consultado);

            ReducaoZEmitidaHoje = consultado == 1;

            TratarRetornoDoComando(retorno);
        }

        public override void VerificarJornadaFiscalAberta()
        {
            int consultado;
            int retorno;

            consultado = 0;
            // Status index 4 is read to set JornadaFiscalAberta.
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(4, ref consultado);

            JornadaFiscalAberta = consultado == 1;
            TratarRetornoDoComando(retorno);
        }

        public override void VerificarDocumentoAberto()
        {
            int retornoLeituraX;

            // The one-digit reply of code "56" selects the open document type. A reply that does
            // not parse becomes 0 and falls to Nenhum.
            int.TryParse(RetornarInformacao("56", 1), out retornoLeituraX);

            switch (retornoLeituraX)
            {
                case 1:
                    DocumentoAberto = EcfTipo.Documento.CupomFiscal;
                    break;
                case 2:
                    DocumentoAberto = EcfTipo.Documento.ComprovanteNaoFiscal;
                    break;
                case 3:
                    DocumentoAberto = EcfTipo.Documento.ComprovanteCreditoDebito;
                    break;
                case 4:
                    DocumentoAberto = EcfTipo.Documento.RelatorioGerencial;
                    break;
                default:
                    DocumentoAberto = EcfTipo.Documento.Nenhum;
                    break;
            }
        }

        public override void VerificarEstadoDocumentoAberto()
        {
            int estado;

            // The branch depends on DocumentoAberto, so VerificarDocumentoAberto must run first or
            // the state is worked out for a stale document type.
            switch (DocumentoAberto)
            {
                case EcfTipo.Documento.CupomFiscal:
                case EcfTipo.Documento.ComprovanteNaoFiscal:
                    // Only fiscal and non-fiscal receipts ask the printer for a state. A reply
                    // that does not parse gives 0.
                    int.TryParse(RetornarInformacao("57", 1), out estado);
                    break;
                case EcfTipo.Documento.ComprovanteCreditoDebito:
                case EcfTipo.Documento.RelatorioGerencial:
                    // Credit/debit receipts and management reports get -1 without any query. When
                    // no document is open the state is 0.
                    estado = -1;
                    break;
                default:
                    estado = 0;
                    break;
            }

            AlterarEstadoDocumento(estado);
        }

        #endregion
    }
}
