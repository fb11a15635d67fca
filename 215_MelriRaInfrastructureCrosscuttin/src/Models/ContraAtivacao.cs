/*
 * Decodes a client's activation key into PAF version, serial, validation date and limit date, and
 * builds the counter-key returned to the client from new validation and limit dates. Decoding
 * rotates the key by its final check digit and reads fixed character positions. Encoding turns
 * each date into a day count from the installation date and swaps its digit pairs, then mixes
 * those blocks with the key in an order chosen by parity. Callers set the current PAF version and
 * both new dates before GerarContraChave, which compares that version with the decoded one.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.RegistroSistema.Models
{
    public class ContraAtivacao : AtivacaoBase
    {
        private readonly String _chave;
        private String _versaoAtualPaf;
        private DateTime _novaDataValidacao;
        private DateTime _novaDataLimite;
        private readonly DateTime _dataInstalacao;
        private String _serialCliente;
        private DateTime _dataLimiteCliente;
        private DateTime _dataValidacaoCliente;
        private String _contraChave;
        private String _versaoDoPafDoCliente;

        public String SerialCliente
        {
            get { return _serialCliente; }
            private set { _serialCliente = value; }
        }

        public DateTime DataLimiteCliente
        {
            get { return _dataLimiteCliente; }
        }

        public DateTime DataValidacaoCliente
        {
            get { return _dataValidacaoCliente; }
        }

        public String VersaoDoPafDoCliente
        {
            get { return _versaoDoPafDoCliente; }
            private set { _versaoDoPafDoCliente = value; }
        }

        public String ContraChave
        {
            // Groups only the first twelve characters as XXXX-XXXX-XXXX; throws if the counter-key
            // is unset or shorter than twelve characters.
            get { return $"{_contraChave.Substring(0, 4)}-{_contraChave.Substring(4, 4)}-{_contraChave.Substring(8, 4)}";}
        }

        private void AdaptarChaveParaVersaoDoPaf()
        {
            // The last key character is a digit saying how many characters before it were rotated;
            // 0 or an unparsable character means 10. E.g. with 25 characters and digit 3, the
            // result is characters 21-23, then 0-20, then the digit at 24.
            Int32 verificador;
            Int32.TryParse(_chave.Substring(_chave.Length - 1, 1), out verificador);
            if (verificador == 0)
            {
                verificador = 10;
            }

            String decimalChave = String.Format("{0}{1}{2}",
                _chave.Substring(_chave.Length - verificador - 1, verificador),
                _chave.Substring(0, _chave.Length - verificador - 1),
                _chave.Substring(_chave.Length - 1, 1));

            // Version, serial and both dates are read at fixed positions of the rotated key, so
            // the key needs at least 24 characters or Substring throws.
            VersaoDoPafDoCliente = $"{decimalChave[0]}{decimalChave[5]}{decimalChave[12]}{decimalChave[19]}";
            ObterDataApartirDeNumerosAleatorios(decimalChave);
            ObterDataLimiteApartirNumerosAleatorios(decimalChave);
            ObterSerialApartirNumerosAleatorios(decimalChave);
            _contraChave = decimalChave;
        }

        private void ObterSerialApartirNumerosAleatorios(string aleat)
        {
            // Takes positions 13-18 and then 6-11, giving twelve characters grouped 4-4-4.
            String serial = String.Format("{0}{1}", aleat.Substring(13, 6), aleat.Substring(6, 6));
            SerialCliente = String.Format("{0}-{1}-{2}", serial.Substring(0, 4), serial.Substring(4, 4), serial.Substring(8, 4));
        }

        private void ObterDataApartirDeNumerosAleatorios(string aleat)
        {
            int dias;
            // Reads the two-digit pairs in reverse order, undoing the swap made when encoding;
            // e.g. '3412' at positions 1-4 gives 1234 days after installation. Unparsable text
            // leaves 0, which is the installation date itself.
            Int32.TryParse(aleat.Substring(3, 2) + aleat.Substring(1, 2), out dias);
            _dataValidacaoCliente = _dataInstalacao.AddDays(dias);
        }

        private void ObterDataLimiteApartirNumerosAleatorios(string aleat)
        {
            Int32 limite;
            // Same pair swap as the validation date, read from positions 20-23.
            Int32.TryParse(aleat.Substring(22, 2) + aleat.Substring(20, 2), out limite);
            _dataLimiteCliente = _dataInstalacao.AddDays(limite);
        }

        private String ObterNumerosAleatorios()
        {
            TimeSpan diasDecorridos = _novaDataValidacao - _dataInstalacao;
            // The day count is truncated toward zero before TestarLimiteDeDias checks it. If the
            // helper yields '0365' for 365 days, the halves are swapped to '6503'.
            Int32 diasDiferenca = (Int32)diasDecorridos.TotalDays;
            TestarLimiteDeDias(diasDiferenca);
            String aleat = HelperInteger.ToStringLeftZero(diasDiferenca, 4);
            return String.Format("{0}{1}", aleat.Substring(2, 2), aleat.Substring(0, 2));
        }

        private String ObterNumerosAleatoriosLimite()
        {
            // Same encoding as ObterNumerosAleatorios, but measured to the new limit date.
            TimeSpan diasDecorridos = _novaDataLimite - _dataInstalacao;
            Int32 diasDiferenca = (Int32)diasDecorridos.TotalDays;
            TestarLimiteDeDias(diasDiferenca);
            String aleat = HelperInteger.ToStringLeftZero(diasDiferenca, 4);
            return String.Format("{0}{1}", aleat.Substring(2, 2), aleat.Substring(0, 2));
        }

        public void SetarVersaoAtualPaf(String versaoAtualPaf)
        {
            // Padded on the left with '0' to four characters so it can match the four-character
            // version decoded from the key.
            _versaoAtualPaf = HelperString.PreencherComCaractere(versaoAtualPaf, Direcao.Esquerda, 4, '0');
        }

        public void SetarNovaDataValidacao(DateTime novaDataValidacao)
        {
            // GerarContraChave reads this; if never set it stays at default(DateTime).
            _novaDataValidacao = novaDataValidacao;
        }

        public void SetarNovaDataLimite(DateTime novaDataLimite)
        {
            _novaDataLimite = novaDataLimite;
        }

        public void GerarContraChave()
        {
            // Plain string comparison, so the versions must match exactly after padding; a null
            // decoded version also fails.
            if (VersaoDoPafDoCliente != _versaoAtualPaf)
            {
                throw new Exception("Versão inválida! É necessário utilizar a versão homologada para sua unidade federativa.");
            }

            String decimalChave = ObterChaveEmDecimal(_chave);
            String decimalLimite = ObterNumerosAleatoriosLimite();
            String decimalSimulacao = ObterNumerosAleatorios();
            Int32 resto;
            // The last digit of the encoded limit chooses both the block order and the
            // substitution dictionary, and is appended as the final check character. E.g. '6503'
            // gives 3, odd, so the key block comes first and DicionarioImpar is used.
            Int32.TryParse(decimalLimite.Substring(decimalLimite.Length - 1, 1), out resto);
            String resultadoChave = resto % 2 == 0 ? $"{decimalSimulacao}{decimalChave}{decimalLimite}" : $"{decimalChave}{decimalSimulacao}{decimalLimite}";
            // The combined text ends with that same limit digit, so it is dropped here before
            // substitution and re-added unchanged after it.
            String semVerificador = resultadoChave.Substring(0, resultadoChave.Length - 1);
            _contraChave = $"{(resto % 2 == 0 ? SubstituirChavePorDicionario(semVerificador, DicionarioPar) : SubstituirChavePorDicionario(semVerificador, DicionarioImpar))}{resto}";
        }
    }
}
