/*
 * Defines the placeholder fields a contract text can contain and turns one contract into a map
 * from each placeholder key to its value. Each CampoContrato pairs a label and a bracketed key
 * with a delegate that reads one value from a GestaoContratoDto. CamposContrato holds the fixed
 * list, a display list with an extra copy-all entry, and MontarValores, which runs every field
 * against one contract.
 */
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoContratos.Function
{
    /// <summary>
    /// One placeholder: the label shown to the user, its key, and the text to copy, which falls
    /// back to the key when textoCopia is null.
    /// </summary>
    public class CampoContrato
    {
        private readonly Func<GestaoContratoDto, string> _obterValor;

        public CampoContrato(string descricao, string chave, Func<GestaoContratoDto, string> obterValor, string textoCopia = null)
        {
            Descricao = descricao;
            Chave = chave;
            _obterValor = obterValor;
            TextoCopia = textoCopia ?? chave;
        }

        public string Descricao { get; }
        public string Chave { get; }
        public string TextoCopia { get; }

        public string ObterValor(GestaoContratoDto contrato)
        {
            // Runs the stored delegate on the contract and passes its result through
            // ToStringEmptyWhenNull; exceptions from the delegate, such as a null Pessoa, are not
            // caught here.
            return _obterValor(contrato).ToStringEmptyWhenNull();
        }
    }

    public static class CamposContrato
    {
        /// <summary>
        /// Customer fields dereference c.Pessoa with no null check, while issuer fields use ?. on
        /// DadosSistema.EmpresaLogada and yield null when no company is set; Valor uses the current
        /// culture's currency format.
        /// </summary>
        public static IReadOnlyList<CampoContrato> Campos { get; } = new List<CampoContrato>()
            {
                new CampoContrato("Nome do cliente", "[NOME_CLIENTE]", c => c.Pessoa.Nome),
                new CampoContrato("CPF/CNPJ do cliente", "[CPF_CLIENTE]", c => c.Pessoa.CpfCnpjFormatado),
                new CampoContrato("Endereço do cliente", "[ENDERECO_CLIENTE]", c => c.Pessoa.EnderecoPrincipal.ToText),
                new CampoContrato("Telefone do cliente", "[TELEFONE_CLIENTE]", c => c.Pessoa.TelefoneToText),
                new CampoContrato("Município do cliente", "[MUNICIPIO_CLIENTE]", c => c.Pessoa.MunicipioNome),
                new CampoContrato("UF do cliente", "[UF_CLIENTE]", c => c.Pessoa.UfSigla),
                new CampoContrato("Número do contrato", "[NUMERO_CONTRATO]", c => c.NumeroContrato.ToString()),
                new CampoContrato("Data de início", "[DATA_INICIO]", c => c.DataInicial.ToString("dd/MM/yyyy")),
                new CampoContrato("Data final", "[DATA_FIM]", c => c.DataFinal.ToString("dd/MM/yyyy")),
                new CampoContrato("Valor do contrato", "[VALOR_CONTRATO]", c => c.Valor.ToString("C")),
                new CampoContrato("Tipo do contrato", "[TIPO_CONTRATO]", c => c.TipoContrato.Descricao),
                new CampoContrato("Itens", "[ITENS]", c => c.ServicosToText),
                new CampoContrato("Dia de vencimento", "[DIA_VENCIMENTO]", c => c.DiaVencimentoFinanceiro.ToString()),
                new CampoContrato("Observação", "[OBSERVACAO]", c => c.Observacao),
                new CampoContrato("Nome do emitente", "[EMPRESA_NOME]", c => DadosSistema.EmpresaLogada?.Nome),
                new CampoContrato("CPF/CNPJ do emitente", "[EMPRESA_CNPJ]", c => DadosSistema.EmpresaLogada?.CpfCnpjFormatado),
                new CampoContrato("Endereço do emitente", "[EMPRESA_ENDERECO]", c => DadosSistema.EmpresaLogada?.EnderecoToText),
                new CampoContrato("Telefone do emitente", "[EMPRESA_TELEFONE]", c => DadosSistema.EmpresaLogada?.Telefone),
                new CampoContrato("Data atual", "[DATA_ATUAL]", c => DateTime.Now.ToString("dd/MM/yyyy"))
            };

        /// <summary>
        /// Must stay declared after Campos: static initializers run in text order, so moving it
        /// above would let MontarCamposParaExibir read a null Campos.
        /// </summary>
        public static IReadOnlyList<CampoContrato> CamposParaExibir { get; } = MontarCamposParaExibir();

        private static IReadOnlyList<CampoContrato> MontarCamposParaExibir() {
            var lista = new List<CampoContrato>(Campos);
            var todas = string.Join(Environment.NewLine, Campos.Select(campo => campo.Chave));
            // Display-only entry whose value is always empty and whose copy text is every key on
            // its own line, e.g. "[NOME_CLIENTE]", newline, "[CPF_CLIENTE]", and so on.
            lista.Add(new CampoContrato("Todos os campos", "(copiar todos)", (c) => string.Empty, todas));
            return lista;
        }

        public static Dictionary<string, string> MontarValores(GestaoContratoDto contrato)
        {
            // Uses Campos, not CamposParaExibir, so the copy-all entry never appears; each
            // delegate runs once per call, and ToDictionary would throw if two fields shared a
            // key.
            return Campos.ToDictionary(campo => campo.Chave, campo => campo.ObterValor(contrato));
        }
    }
}
