/*
 * Builds a 24-character activation key from the registry content's VersaoPaf, the serial and two
 * day counts, and checks a returned counter-key against it to recover a validation date. Dates
 * travel as four-digit day counts from a fixed base date, with their two-digit halves swapped.
 * GerarChave must run before Chave holds a value, and ProcessarContraChave calls it itself before
 * comparing.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models
{
    public class Ativacao : AtivacaoBase
    {
        private readonly SuiteZenrizo _conteudoRegistro;
        private readonly string _serial;
        private readonly DateTime _dataBase;
        /// <summary>
        /// Stays unset until GerarChave runs, so Chave returns it unformatted until then.
        /// </summary>
        private string _chave;
        private readonly DateTime _dataValidacao;
        private readonly DateTime _dataLimite;

        public string Chave
        {
            get
            {
                // Needs at least 24 characters, the length GerarChave produces, and groups them as
                // four blocks of six.
                return string.IsNullOrWhiteSpace(_chave) ? _chave : string.Format("{0}-{1}-{2}-{3}", _chave.Substring(0, 6), _chave.Substring(6, 6), _chave.Substring(12, 6), _chave.Substring(18, 6));
            }
        }

        public Ativacao(SuiteZenrizo conteudoRegistro, string serial)
        {
            _conteudoRegistro = conteudoRegistro;
            // Both dates are read from the serial with its dashes, before they are stripped for
            // the key.
            _dataValidacao = DadosHabilitacao.ObterDataValidacao(serial);
            _dataLimite = DadosHabilitacao.ObterDataLimite(serial);
            _serial = serial.Replace("-", "");
            // Base date for every day count written into or read from a key.
            _dataBase = new DateTime(2014, 1, 1);
        }

        private string GetVersaoPafFormatada()
        {
            return _conteudoRegistro.VersaoPaf.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 4, '0');
        }

        private string GetDiasValidacaoCifrado()
        {
            var diasValidacao = (int)(_dataValidacao - _dataBase).TotalDays;
            TestarLimiteDeDias(diasValidacao);
            var diasValidacaoString = HelperInteger.ToStringLeftZero(diasValidacao, 4);

            // Pads the day count to four digits and swaps its halves, so 1234 days becomes "3412".
            return string.Format("{0}{1}", diasValidacaoString.Substring(2, 2), diasValidacaoString.Substring(0, 2));
        }
        
        private string GetDiasLimiteCifrado()
        {
            var diasLimite = (int)(_dataLimite - _dataBase).TotalDays;
            TestarLimiteDeDias(diasLimite);
            var diasLimiteString = HelperInteger.ToStringLeftZero(diasLimite, 4);

            return string.Format("{0}{1}", diasLimiteString.Substring(2, 2), diasLimiteString.Substring(0, 2));
        }
        
        public DateTime ProcessarContraChave(string contraChave)
        {
            var limparEspacos = contraChave.Replace("-", "").LimparEspacos();
            int terminacaoChave;
            // A non-digit final character leaves the value at 0 and takes the even branch.
            int.TryParse(limparEspacos.Substring(limparEspacos.Length - 1, 1), out terminacaoChave);

            // Decodes every character but the last with the dictionary matching the final digit's
            // parity, then appends that digit back.
            var decodificacao = terminacaoChave % 2 == 0
                ? string.Format("{0}{1}", SubstituirDicionarioPorChave(limparEspacos.Substring(0, limparEspacos.Length - 1), DicionarioPar), terminacaoChave)
                : string.Format("{0}{1}", SubstituirDicionarioPorChave(limparEspacos.Substring(0, limparEspacos.Length - 1), DicionarioImpar), terminacaoChave);

            GerarChave();
            // Regenerates this instance's key and restores X to 0 so its check value can be
            // compared.
            var chaveTesteCheck = ObterChaveEmDecimal(SubstituirXPorZero(Chave.Replace("-", "")));
            // The parity of the final digit decides which four-character block holds the check
            // value and which holds the validation date.
            var chaveCheck = terminacaoChave % 2 == 0 ? decodificacao.Substring(4, 4) : decodificacao.Substring(0, 4);

            if (chaveTesteCheck != chaveCheck)
                throw new Exception("Contra chave inválida. Entre em contato com o suporte técnico.");
                
            var dataValidacao = ObterDataDecodificada(terminacaoChave % 2 == 0 ? decodificacao.Substring(0, 4) : decodificacao.Substring(4, 4));

            var dataLimite = ObterDataDecodificada(decodificacao.Substring(8, 4));

            return dataValidacao;
        }

        public void GerarChave()
        {
            var diasLimiteString = GetDiasLimiteCifrado();
            var diasValidacaoString = GetDiasValidacaoCifrado();

            var versaoPaf = GetVersaoPafFormatada();
            var serial1 = _serial.Substring(0, 6);
            var serial2 = _serial.Substring(6, 6);
            // Interleaves the four padded VersaoPaf characters between the swapped day counts and
            // the two serial halves, giving 4+4+6+6+4 = 24 characters.
            var chaveRegistro = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", versaoPaf[0], diasValidacaoString, versaoPaf[1], serial2, versaoPaf[2], serial1, versaoPaf[3], diasLimiteString);

            int terminacaoChave;
            int.TryParse(chaveRegistro.Substring(chaveRegistro.Length - 1, 1), out terminacaoChave);
            // The last digit sets how many leading characters are rotated to the end, with 0
            // meaning 10. For example, a trailing '2' moves characters 0–1 behind characters 2–22,
            // and the final character stays in place.
            if (terminacaoChave == 0) terminacaoChave = 10;

            chaveRegistro = SubstituirZeroPorX(chaveRegistro);
            _chave = string.Format("{0}{1}{2}",
                chaveRegistro.Substring(terminacaoChave, chaveRegistro.Length - terminacaoChave - 1),
                chaveRegistro.Substring(0, terminacaoChave), chaveRegistro.Substring(chaveRegistro.Length - 1, 1));
        }

        private DateTime ObterDataDecodificada(string diasContraChave)
        {
            int diasValidacao;
            // Undoes the half swap, so "3412" becomes 1234 days after the base date. A block that
            // does not parse gives 0 days.
            int.TryParse(string.Format("{0}{1}", diasContraChave.Substring(2, 2), diasContraChave.Substring(0, 2)), out diasValidacao);
            TestarLimiteDeDias(diasValidacao);

            return _dataBase.AddDays(diasValidacao);
        }
    }
}
