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
        private EcfComprovanteNaoFiscal CriarComprovanteNaoFiscal(int indice, string descricao, decimal valor)
        {
            var comprovanteNaoFiscal = new EcfComprovanteNaoFiscal();

            YZ423SkHXy7AQy3u5iq(comprovanteNaoFiscal, indice);
            // The code is built from the 1-based index over two positions.
            WZwEJokNGKdMFZVlrKg(comprovanteNaoFiscal, KlrOLOk8kkOuQv6t9IF(indice + 1, 2));
            J17OWTkuoMy6ZpRMhXc(comprovanteNaoFiscal, aVCMO1kVQMDIrn5wGAO(descricao));
            zyTNE7kLtD9nduuwM1G(comprovanteNaoFiscal, fif1m2kFGQ2MEo2rLNn(this, indice));
            a0XhltkAYOl862VND1Z(comprovanteNaoFiscal, valor);

            return comprovanteNaoFiscal;
        }

        #region Configurações

        public override void CarregarEspeciesPagamento()
        {
            var descricoes = LerDescricoesEspeciesPagamento();
            var valores = LerValoresAcumuladosEspeciesPagamento();
            // The loop count comes from the descriptions, not the values. More than 20
            // descriptions would index past the 20 accumulated values.
            var quantidade = Enumerable.Count<string>(descricoes);

            // The list is emptied first so that a reload does not duplicate entries.
            Xp9BfikcStWKlN5U8yb(EspeciesPagamento);

            for (int i = 0; i < quantidade; i++)
            {
                EspeciesPagamento.Add(CriarEspeciePagamento(i, descricoes[i], valores[i]));
            }
        }

        private string[] LerDescricoesEspeciesPagamento()
        {
            var resposta = new StringBuilder();
            // The buffer is given 330 characters of capacity before the native call fills it.
            BqhYVVkIs4QsmlYpx5x(resposta, 318 + 12);
            int retorno = DarumaDeclaracoes.rLerMeiosPagto_ECF_Daruma(resposta);
            W5aalEk9mgJNoKSkY7G(this, retorno);
            // Descriptions arrive in one string and are split into an array on a single separator
            // character.
            return Enumerable.ToArray<string>(q134fikU9Ib00bBFVLE(resposta.ToString(), new char[] { nC70NikMNGspME6BlYK(YFkV39enW9()) }));
        }

        private decimal[] LerValoresAcumuladosEspeciesPagamento()
        {
            string resposta = null;
            decimal[] valoresAcumulados = null;
            int indice;
            decimal valor;

            resposta = Jy1Vra6595("6", 260);

            // This always holds exactly 20 values, whatever number of descriptions the printer
            // returns.
            valoresAcumulados = new decimal[20];

            for (indice = 0; indice < 20; indice++)
            {
                // Each record is 13 digits: the first 11 are the integer part and the last 2 the
                // cents, joined with a comma. For example, 0000001234567 becomes 00000012345,67. A
                // record that fails to parse is left at 0.
                decimal.TryParse((string)VlM5WrkxMnIt1Bpqny5(oxUlQfkEZDTWAQRGLcL(resposta, 0, 11), ",", oxUlQfkEZDTWAQRGLcL(resposta, 11, 2)), out valor);
                valoresAcumulados[indice] = valor;

                // Moves on to the next 13-character record. 260 characters hold 20 records of 13
                // each.
                resposta = (string)JJI6UNklo3Ll0ioxLf2(resposta, 0, 13);
            }

            return valoresAcumulados;
        }

        private EcfEspeciePagamento CriarEspeciePagamento(int indice, String descricao, decimal valorAcumulado)
        {
            int quantidadeImpressaoValor;

            // This is read again for every payment method. If the parse fails it stays 0, and the
            // flag below is then true for every index.
            int.TryParse(Jy1Vra6595("133", 2), out quantidadeImpressaoValor);

            var especiePagamento = new EcfEspeciePagamento();

            DcYxSFkmq0uC3ZGb216(especiePagamento, indice);
            // The code is the 1-based index, padded to two digits: index 0 gives 01 and index 9
            // gives 10.
            uZahr9kzSfJUCvskLln(especiePagamento, ogQcd2kGri8U6YjNCtu((indice + 1).ToString((IFormatProvider)UrpGttkhXVOGQZpcV7g()), Direcao.Esquerda, 2, '0'));
            wMjY1uOeDoXJki3PDRj(especiePagamento, aVCMO1kVQMDIrn5wGAO(descricao));
            tgNjO4OilxerqcfRH3a(especiePagamento, indice >= quantidadeImpressaoValor);
            ajBZmoOsNuQDwFZaDai(especiePagamento, valorAcumulado);

            return especiePagamento;
        }

        public override void CarregarDadosSoftwareBasico()
        {
            string resposta;

            resposta = Jy1Vra6595("83", 7);

            j9wU53OZkUrj73i9vxN(this, t26pl5k0hl6Zh2WKBhn(resposta, 7));

            resposta = Jy1Vra6595("85", 14);

            // The 14 characters are laid out as DDMMYYYYhhmmss. Digits that form no valid date or
            // time make the DateTime constructor throw.
            hB8bvpO2WBUwf1VUHlj(this, new DateTime(aiKEGikWQG46ity1WLk(oxUlQfkEZDTWAQRGLcL(resposta, 4, 4)), aiKEGikWQG46ity1WLk(oxUlQfkEZDTWAQRGLcL(resposta, 2, 2)), aiKEGikWQG46ity1WLk(oxUlQfkEZDTWAQRGLcL(resposta, 0, 2)), aiKEGikWQG46ity1WLk(oxUlQfkEZDTWAQRGLcL(resposta, 8, 2)), aiKEGikWQG46ity1WLk(oxUlQfkEZDTWAQRGLcL(resposta, 10, 2)), aiKEGikWQG46ity1WLk(oxUlQfkEZDTWAQRGLcL(resposta, 12, 2))));
        }

        public override void CarregarMarca()
        {
            Marca = MarcaEcf.Daruma;
        }

        public override void CarregarModelo()
        {
            string resposta = Jy1Vra6595("81", 20); // MODELO TEM 20 POSIÇÕES

            qMDK3COC3KImmW7DUTE(this, t26pl5k0hl6Zh2WKBhn(resposta, 20));
        }

        public override void CarregarNumeroEcf()
        {
            int numeroEcf;

            int.TryParse(Jy1Vra6595("107", 3), out numeroEcf); // NUMERO DO CAIXA TEM 3 POSIÇÕES

            MoLlwsOw43OdYV8BA3i(this, numeroEcf);
        }

        public override void CarregarNumeroFabricacao()
        {
            string resposta = Jy1Vra6595("78", 21); // NUMERO DE FABRICACAO TEM 21 POSIÇÕES

            // Only the first 20 of the 21 positions go here.
            qLPr6oOfy5ENelkBBYU(this, t26pl5k0hl6Zh2WKBhn(resposta, 20));
            // The 21st character is kept only when the reply is exactly 21 characters long.
            // Otherwise the value is empty.
            a46rPPOSpgsVnHuQ21e(this, RrGmUdkDtcaMy5A5Z8u(resposta) == 21 ? oxUlQfkEZDTWAQRGLcL(resposta, 20, 1) : string.Empty);
        }

        public override void CarregarNumeroUsuario()
        {
            int numeroUsuario;

            int.TryParse(Jy1Vra6595("94", 2), out numeroUsuario); // NUMERO DE USUARIO TEM 2 POSIÇÕES

            YcUqsROYPZUCRdKvSIc(this, numeroUsuario);
        }

        public override void CarregarPermissaoDescontoIss()
        {
            int resposta;

            int.TryParse(Jy1Vra6595("104", 1), out resposta);

            HkPixJOqQFgvf0dvAU1(this, resposta == 1);
        }

        public override void CarregarRelatoriosGerenciais()
        {
            string[] nomeRelatorios;
            int quantidadeRelatorios;
            int indice;

            nomeRelatorios = LerNomesRelatoriosGerenciais();

            quantidadeRelatorios = Enumerable.Count<string>(nomeRelatorios);

            // The list is emptied first so that a reload does not duplicate entries.
            PmlV4fOQboHuem7VWl4(RelatoriosGerenciais);

            for (indice = 0; indice < quantidadeRelatorios; indice++)
            {
                RelatoriosGerenciais.Add(CriarRelatorioGerencial(indice, nomeRelatorios[indice]));
            }
        }

        private string[] LerNomesRelatoriosGerenciais()
        {
            var nomeRelatorios = new StringBuilder();
            BqhYVVkIs4QsmlYpx5x(nomeRelatorios, 360);
            int retorno = DarumaDeclaracoes.rLerRG_ECF_Daruma(nomeRelatorios);
            W5aalEk9mgJNoKSkY7G(this, retorno);
            return Enumerable.ToArray<string>(q134fikU9Ib00bBFVLE(nomeRelatorios.ToString(), new char[] { nC70NikMNGspME6BlYK(YFkV39enW9()) }));
        }

        private EcfRelatorioGerencial CriarRelatorioGerencial(int indice, String descricao)
        {
            var relatorio = new EcfRelatorioGerencial();

            atbZJlOdgJegi4hKEWU(relatorio, indice);
            // The code is the 1-based index, padded to two digits, as for the payment methods.
            USvWK2OXBnAaH2TI1TB(relatorio, ogQcd2kGri8U6YjNCtu((indice + 1).ToString((IFormatProvider)UrpGttkhXVOGQZpcV7g()), Direcao.Esquerda, 2, '0'));
            L5oanLOTIna3aBJwxsf(relatorio, aVCMO1kVQMDIrn5wGAO(descricao));
            XXZFKeO1cJqQOUGM35a(relatorio, BX8bSSOv5uliaAlyvMi(this, indice));

            return relatorio;
        }

        public override void CarregarTipo()
        {
            string resposta = Jy1Vra6595("79", 7); // TIPO TEM 7 POSIÇÕES

            XqbvjoO76sLwTRP42yO(this, t26pl5k0hl6Zh2WKBhn(resposta, 7));
        }

        public override void ConfigurarCaminhoArquivos()
        {
            string caminho;
            int retorno;

            // The base class runs first because CaminhoArquivos is read right after it.
            base.ConfigurarCaminhoArquivos();

            caminho = CaminhoArquivos;

            // A trailing backslash is appended when it is missing, so the same path works for both
            // keys below.
            if (!aCV33IOj2VyZawDpqRi(CaminhoArquivos, "\\"))
            {
                caminho = (string)aAnpjuOpKWLk3EGaZSg(caminho, "\\");
            }

            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.CaminhoArquivos), caminho);
            W5aalEk9mgJNoKSkY7G(this, retorno);

            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.CaminhoArquivosRelatorios), caminho);
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void ConfigurarIdAplicativo()
        {
            int retorno;

            // The base class runs before the value is read and written to the Daruma register.
            base.ConfigurarIdAplicativo();

            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.MensagemAplicacao2), (String)Ei2Ef4OgwNfch6lFEYN(this));
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void ConfigurarMd5()
        {
            int retorno;

            // The base class runs before the value is read and written to the Daruma register.
            base.ConfigurarMd5();

            retorno = DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.MensagemAplicacao1), (String)g8N2mRO4yfAsh3nU90O(this));
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        #endregion

        #region Operações - Comunicação

        public override void IniciarComunicacao()
        {
            int retorno = DarumaDeclaracoes.eBuscarPortaVelocidade_ECF_Daruma();
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void TerminarComunicacao()
        {

        }

        #endregion

        #region Operações - Informações - Estado

        public override void VerificarEcfLigado()
        {
            int retorno = DarumaDeclaracoes.rVerificarImpressoraLigada_ECF_Daruma();

            // A return of 1 means the printer is on. Ligado is assigned before the return code is
            // passed on.
            Ligado = retorno == 1;

            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void VerificarTampaAberta()
        {
            // This starts at 0, so the flag stays false if the call does not write it.
            int consultado = 0;
            int retorno;

            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(17, ref consultado);

            TampaAberta = consultado == 1;
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void VerificarPoucoPapel()
        {
            int consultado;
            int retorno;

            // This starts at 0, so the flag stays false if the call does not write it.
            consultado = 0;
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(7, ref consultado);

            PoucoPapel = consultado == 1;
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void VerificarReducaoZPendente()
        {
            // This starts at 0, so the flag stays false if the call does not write it.
            int consultado = 0;
            int retorno;

            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(6, ref consultado);

            ReducaoZPendente = consultado == 1;
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void VerificarReducaoZEmitidaHoje()
        {
            int consultado;
            int retorno;

            // This starts at 0, so the flag stays false if the call does not write it.
            consultado = 0;
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(5, ref consultado);

            ReducaoZEmitidaHoje = consultado == 1;

            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void VerificarJornadaFiscalAberta()
        {
            int consultado;
            int retorno;

            // This starts at 0, so the flag stays false if the call does not write it.
            consultado = 0;
            retorno = DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(4, ref consultado);

            JornadaFiscalAberta = consultado == 1;
            W5aalEk9mgJNoKSkY7G(this, retorno);
        }

        public override void VerificarDocumentoAberto()
        {
            int retornoLeituraX;

            // A failed parse leaves 0, which falls through to Nenhum.
            int.TryParse(Jy1Vra6595("56", 1), out retornoLeituraX);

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
                // Any code outside 1 to 4 means no document is open.
                default:
                    DocumentoAberto = EcfTipo.Documento.Nenhum;
                    break;
            }
        }

        public override void VerificarEstadoDocumentoAberto()
        {
            int estado;

            // This relies on DocumentoAberto, so VerificarDocumentoAberto must run first.
            switch (DocumentoAberto)
            {
                case EcfTipo.Documento.CupomFiscal:
                case EcfTipo.Documento.ComprovanteNaoFiscal:
                    int.TryParse(Jy1Vra6595("57", 1), out estado);
                    break;
                case EcfTipo.Documento.ComprovanteCreditoDebito:
                case EcfTipo.Documento.RelatorioGerencial:
                    // The state is not read for these documents. They are marked with -1.
                    estado = -1;
                    break;
                default:
                    // No document is open, so the state is 0.
                    estado = 0;
                    break;
            }

            X2WVSVbtc3(estado);
        }

        #endregion
    }
}
